using UnityEngine;

// The character's attributes, on the "Player" object beside TInventario.
public class TAtributos : MonoBehaviour
{
	// base + bonuses of the worn items
	public int forca;
	public int constituicao;
	public int dextreza;
	public int agilidade;
	public int inteligencia;
	public int mentalidade;

	public int forcaBase;
	public int constituicaoBase;
	public int dextrezaBase;
	public int agilidadeBase;
	public int inteligenciaBase;
	public int mentalidadeBase;

	// Shown on the inventory's status tab
	public int vidaPontos;
	public int vidaRecuperacao;
	public int danoFisico;
	public float ataqueRateFisico;
	public int defesaFisico;
	public int velocidade;
	public int danoMagico;
	public int ataqueRateMagico;
	public int defesaMagico;

	public TAtributos()
	{
		forcaBase = 10;
		constituicaoBase = 10;
		dextrezaBase = 10;
		agilidadeBase = 10;
		inteligenciaBase = 10;
		mentalidadeBase = 10;
	}

	// TInventario's Start has run first, so the worn items are known.
	public virtual void Start()
	{
		calculaAttributos(false);
	}

	// The weights are those of the inventory's help page. aFlag is unused.
	public void calculaAttributos(bool aFlag)
	{
		forca = forcaBase;
		constituicao = constituicaoBase;
		dextreza = dextrezaBase;
		agilidade = agilidadeBase;
		inteligencia = inteligenciaBase;
		mentalidade = mentalidadeBase;

		TInventario inventario = (TInventario)GetComponent(typeof(TInventario));
		for (int i = 0; i < inventario.GetItensEmUsoLen(); i++)
		{
			TItem item = inventario.GetItemEmUso(i);
			forca += item.forca;
			constituicao += item.constituicao;
			dextreza += item.dextreza;
			agilidade += item.agilidade;
			inteligencia += item.inteligencia;
			mentalidade += item.mentalidade;
		}

		vidaPontos = (forca * 70 + constituicao * 30) / 100;
		vidaRecuperacao = constituicao;
		danoFisico = (forca * 50 + dextreza * 40 + agilidade * 10) / 100;
		ataqueRateFisico = (agilidade * 80 + dextreza * 20) / 100f;
		defesaFisico = (forca * 60 + dextreza * 40) / 100;
		velocidade = agilidade;
		danoMagico = (inteligencia * 70 + mentalidade * 30) / 100;
		ataqueRateMagico = (mentalidade * 70 + inteligencia * 30) / 100;
		defesaMagico = (mentalidade * 60 + inteligencia * 40) / 100;
	}
}
