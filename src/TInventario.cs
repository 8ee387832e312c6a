using UnityEngine;
using System.Collections.Generic;

// The character's coins, items and powers, on the "Player" object. Items and powers are
// TGameManager's own catalog objects, so their state shows on every screen.
public class TInventario : MonoBehaviour
{
	public int grana;

	private List<TItem> reserva = new List<TItem>();	// carried
	private List<TItem> emUso = new List<TItem>();		// worn, one a classe

	// Reads what is saved; nothing saved is a new character.
	public virtual void Start()
	{
		grana = PlayerPrefs.GetInt("grana", 50);
		for (int i = 0; i < TGameManager.instance.GetItenslen(); i++)
		{
			TItem item = TGameManager.instance.GetItem(i);
			item.qtd = PlayerPrefs.GetInt("item" + item.id + "qtd", 0);
			item.carregando = PlayerPrefs.GetInt("item" + item.id + "uso", 0) == 1;
			item.novo = false;
			if (item.carregando)
				emUso.Add(item);
			else if (item.qtd > 0)
				reserva.Add(item);
		}
		for (int i = 0; i < TGameManager.instance.GetPodereslen(); i++)
		{
			TPoder poder = TGameManager.instance.GetPoder(i);
			// Only the first power is learned from the start
			poder.disponivel = PlayerPrefs.GetInt("poder" + poder.id, i == 0 ? 1 : 0) == 1;
		}
	}

	// Writes the coins and the given item's and power's state; either may be null.
	public void Save(TItem aItem, TPoder aPoder)
	{
		PlayerPrefs.SetInt("grana", grana);
		if (aItem != null)
		{
			PlayerPrefs.SetInt("item" + aItem.id + "qtd", aItem.qtd);
			PlayerPrefs.SetInt("item" + aItem.id + "uso", aItem.carregando ? 1 : 0);
		}
		if (aPoder != null)
			PlayerPrefs.SetInt("poder" + aPoder.id, aPoder.disponivel ? 1 : 0);
	}

	public int GetItensReservaLen()
	{
		return reserva.Count;
	}

	public TItem GetItemReserva(int i)
	{
		return reserva[i];
	}

	public int GetItensEmUsoLen()
	{
		return emUso.Count;
	}

	public TItem GetItemEmUso(int i)
	{
		return emUso[i];
	}

	public bool HasItem(TItem aItem)
	{
		return reserva.Contains(aItem) || emUso.Contains(aItem);
	}

	// null when bought, else the message for the shop
	public string BuyItem(TItem aItem)
	{
		if (GetLevel() < aItem.levelRequired)
			return "You need level " + aItem.levelRequired;
		if (grana < aItem.preco)
			return "Not enough coins";

		grana -= aItem.preco;
		if (aItem.tipo == 2)
			aItem.qtd++;
		else
			aItem.qtd = 1;
		if (!HasItem(aItem))
		{
			aItem.novo = true;
			reserva.Add(aItem);
		}
		Save(aItem, null);
		return null;
	}

	public void CalculaPreco(TItem aItem)
	{
		if (aItem.precoTipo == 2)
			aItem.preco = aItem.precoBase * GetLevel();
	}

	// null when learned, else the message for the shop
	public string LearnPoder(TPoder aPoder)
	{
		if (GetLevel() < aPoder.levelRequired)
			return "You need level " + aPoder.levelRequired;
		if (grana < aPoder.preco)
			return "Not enough coins";

		aPoder.disponivel = true;
		grana -= aPoder.preco;
		Save(null, aPoder);
		return null;
	}

	// true: wears a carried item, the worn one of its classe goes back to carried.
	// false: takes a worn item off. Returns whether anything moved.
	public bool InverteItem(TItem aItem, bool aSubstitui)
	{
		if (aSubstitui)
		{
			if (!reserva.Remove(aItem))
				return false;
			TItem usado = null;
			foreach (TItem item in emUso)
			{
				if (item.classe == aItem.classe)
					usado = item;
			}
			if (usado != null)
			{
				emUso.Remove(usado);
				usado.carregando = false;
				reserva.Add(usado);
				Save(usado, null);
			}
			aItem.carregando = true;
			emUso.Add(aItem);
		}
		else
		{
			if (!emUso.Remove(aItem))
				return false;
			aItem.carregando = false;
			reserva.Add(aItem);
		}
		Save(aItem, null);
		return true;
	}

	// Nothing in these files raises the level.
	private int GetLevel()
	{
		return PlayerPrefs.GetInt("level", 1);
	}
}
