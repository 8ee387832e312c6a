/*
 * Keeps the run's shared state in one static instance: store flags, tuning values, the selected
 * power, and a catalog of six items and six powers. Initialize must run before any getter, since
 * the lists stay null until then. Each Initialize call builds fresh catalog objects and selects
 * the first power again. Callers reach items by index or by id and powers by index, and they get
 * these same objects, not copies, so a change made through one caller shows to every other.
 */
using System.Collections.Generic;

// Game state for the whole run, across scenes.
public class TGameManager
{
	/// <summary>
	/// Created when the type is first used, so it exists before Initialize runs, but its lists are
	/// null until Initialize is called.
	/// </summary>
	public static TGameManager instance = new TGameManager();

	// Store product ids; TIGERPACK is also the PlayerPrefs key of the booster.
	public const string TIGERPACK = "tigerpack";
	public const string COINSPACK = "coinspack";

	public static bool inAppMenu;
	public static string msgBooster = string.Empty;

	public string buyMsg = string.Empty;
	public bool waitingProducts;
	public bool tigerpackbuy;
	public bool isCallRestore;
	public bool isRetina;
	public bool isIpad3;
	public bool matouBoss;
	public int guiStatus;

	// Tuning copied in by Scena_enter
	public float xpBotFator;
	public float xpBotFatorMax;
	public float coinsBotFator;
	public float poder1DanoFator;
	public float granaBauLevel1;
	public float granaBauLevel2;
	public float granaBauLevel3;
	public float granaBauLevel4;

	public TPoder poderSelecionado;

	private List<TItem> itens;
	private List<TPoder> poderes;

	// Builds the catalog anew; TInventario sets its state from PlayerPrefs.
	public void Initialize()
	{
		// Each call replaces the lists with new objects, so items or powers taken from an earlier
		// call are no longer what the getters return, and the qtd or disponivel set on them is
		// lost.
		itens = new List<TItem>();
		itens.Add(new TItem { id = 1, nome = "Sword", descricao = "A plain blade. Strength +5.", icone = "item01",
			tipo = 1, classe = 1, preco = 30, forca = 5 });
		itens.Add(new TItem { id = 2, nome = "Armor", descricao = "Leather armor. Vitality +5.", icone = "item02",
			tipo = 1, classe = 2, preco = 40, constituicao = 5 });
		itens.Add(new TItem { id = 3, nome = "Ring", descricao = "A light ring. Dexterity +3, agility +3.", icone = "item03",
			tipo = 1, classe = 3, preco = 20, dextreza = 3, agilidade = 3 });
		itens.Add(new TItem { id = 4, nome = "Potion", descricao = "Restores health. Carry up to 10.", icone = "item04",
			tipo = 2, preco = 5 });
		// precoTipo 2 makes the price follow the level through TInventario.CalculaPreco: at level
		// 3 preco becomes 25 * 3 = 75. The 25 here holds only until that runs.
		itens.Add(new TItem { id = 5, nome = "Amulet", descricao = "Costs more as you level. Intelligence +3, mentality +3.", icone = "item05",
			tipo = 1, classe = 4, precoTipo = 2, precoBase = 25, preco = 25, inteligencia = 3, mentalidade = 3 });
		itens.Add(new TItem { id = 6, nome = "Great Sword", descricao = "A heavy blade. Strength +15.", icone = "item06",
			tipo = 1, classe = 1, levelRequired = 5, preco = 200, forca = 15 });

		// Exactly six: the power bar draws six slots.
		poderes = new List<TPoder>();
		// The only power that is free, learned and selected from the start, matching
		// poderSelecionado below.
		poderes.Add(new TPoder { id = 1, nome = "Fireball", descricao = "Hurls a ball of fire.", icone = "poder01", iconeSel = "poder01sel",
			preco = 0, disponivel = true, selecionado = true });
		poderes.Add(new TPoder { id = 2, nome = "Ice Shard", descricao = "A shard of ice that pierces.", icone = "poder02", iconeSel = "poder02sel",
			preco = 40 });
		poderes.Add(new TPoder { id = 3, nome = "Lightning", descricao = "Strikes with a bolt of lightning.", icone = "poder03", iconeSel = "poder03sel",
			preco = 80 });
		poderes.Add(new TPoder { id = 4, nome = "Heal", descricao = "Restores some health.", icone = "poder04", iconeSel = "poder04sel",
			preco = 120 });
		poderes.Add(new TPoder { id = 5, nome = "Stone Skin", descricao = "Hardens the skin against blows.", icone = "poder05", iconeSel = "poder05sel",
			preco = 150 });
		poderes.Add(new TPoder { id = 6, nome = "Meteor", descricao = "Calls a meteor down on the foes.", icone = "poder06", iconeSel = "poder06sel",
			preco = 300, levelRequired = 5 });

		poderSelecionado = poderes[0];
	}

	public TItem GetItem(int i)
	{
		// Throws ArgumentOutOfRangeException outside 0 to count minus one, and
		// NullReferenceException before Initialize.
		return itens[i];
	}

	public int GetItenslen()
	{
		return itens.Count;
	}

	public TItem GetItemById(int id)
	{
		// Linear search. Ids here run 1 to 6 with none repeated, so an unknown id such as 7 gives
		// null.
		foreach (TItem item in itens)
		{
			if (item.id == id)
				return item;
		}
		return null;
	}

	public TPoder GetPoder(int i)
	{
		return poderes[i];
	}

	public int GetPodereslen()
	{
		return poderes.Count;
	}
}
