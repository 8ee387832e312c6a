using UnityEngine;

public class TPoder
{
	public int id;					// PlayerPrefs key "poder" + id
	public string nome;
	public string descricao;
	public string icone;
	public string iconeSel;
	public int preco;
	public int levelRequired = 1;
	public bool disponivel;			// learned
	public bool selecionado;
	public Rect rect;				// power bar slot
	public Rect rectLoja;			// skill shop slot
	public Texture2D iconeTexture;
	public Texture2D iconeTextureSel;
}
