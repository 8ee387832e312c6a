using UnityEngine;

public class TItem
{
	public int id;
	public string nome;
	public string descricao;
	public string icone;
	public int tipo;				// 1 equipment, 2 stackable
	public int classe;				// at most one worn item a classe
	public int preco;
	public int precoTipo = 1;		// 2: preco = precoBase * player level
	public int precoBase;
	public int levelRequired = 1;
	public int qtd;
	public bool carregando;			// worn
	public bool novo;				// just bought: the inventory adds its cell
	public Rect rectLoja;
	// Bonuses given to TAtributos while worn
	public int forca;
	public int constituicao;
	public int dextreza;
	public int agilidade;
	public int inteligencia;
	public int mentalidade;
}
