/*
 * Draws an item shop with Unity's immediate-mode GUI whenever cam4 is enabled, and lets the player
 * pick and buy items. Each OnGUI pass does four things in order. It draws the background. It lays
 * out a four-column icon grid of items that the inventory lacks or whose tipo is 2, and pads the
 * grid with blank icons up to 20 cells. It shows the selected item's details and Buy button.
 * Finally it tests mouse or touch input against the icon rects stored on the items. The icon list,
 * the selection and the message are shared between these steps, and a successful purchase clears
 * the list and the selection so the next pass rebuilds the grid.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class NPC_Cam_Itens : MonoBehaviour
{
    /// <summary>
    /// Set in Start from the Player child of the CameraRelative object; ExibeIcones reads its
    /// TInventario component.
    /// </summary>
    private Transform player;

    public Camera cam1;

    public Camera cam2;

    public Camera cam3;

    public Camera cam4;

    public Camera cam5;

    /// <summary>
    /// Fetched from player on the first icon pass and cached; OnGUI calls ExibeIcones before
    /// ExibeItemSelecionado and ClickItem, which both use it.
    /// </summary>
    private TInventario playerInventario;

    /// <summary>
    /// Item whose details and Buy button are shown: the item with id 1 after Start, replaced by
    /// CheckItem on a click, and null after a successful purchase.
    /// </summary>
    private TItem itemSelecionado;

    /// <summary>
    /// Clickable shop items in grid order, each carrying its rectLoja; filled by ExibeIcones and
    /// searched by CheckItem.
    /// </summary>
    private Array lista;

    /// <summary>
    /// Feedback text drawn in orange under the details; CheckItem empties it when another item is
    /// picked.
    /// </summary>
    private string msg;

    /// <summary>
    /// Background loaded on demand while the shop is open and dropped when OK is pressed.
    /// </summary>
    private Texture2D ItensBG;

    public GUISkin customSkin;

    public GUISkin customSkin22;

    public GUISkin customSkin32;

    private bool tigerPack;

    private bool optionInApp;

    public NPC_Cam_Itens()
    {
        msg = string.Empty;
    }

    /// <summary>
    /// Resolves the player transform, sets the game manager's tigerpackbuy flag to whether the
    /// TIGERPACK key exists in PlayerPrefs, and picks a default selection if none is set.
    /// </summary>
    public virtual void Start()
    {
        var val = GameObject.Find("CameraRelative");

        if (val != null)
        {
            player = val.transform.FindChild("Player");
        }

        if (PlayerPrefs.HasKey(TGameManager.TIGERPACK))
        {
            TGameManager.instance.tigerpackbuy = true;
        }
        else
        {
            TGameManager.instance.tigerpackbuy = false;
        }

        if (itemSelecionado == null)
        {
            itemSelecionado = TGameManager.instance.GetItemById(1);
        }
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        // isIpad3 is checked before isRetina, so a device with both flags gets customSkin32.
        if (TGameManager.instance.isIpad3)
        {
            GUI.skin = customSkin32;
        }
        else if (TGameManager.instance.isRetina)
        {
            GUI.skin = customSkin22;
        }
        else
        {
            GUI.skin = customSkin;
        }

        // Cam4 Itens
        if (cam4.camera.enabled)
        {
            if (ItensBG == null)
            {
                ItensBG = (Texture2D)Resources.Load(
                    "Textures/npc_itens",
                    typeof(Texture2D));
            }

            GUI.DrawTexture(
                new Rect(0, 0, Screen.width, Screen.height),
                ItensBG);

            var needsClose = GUI.Button(new Rect(
                Screen.width / 10 * 5.7f,
                Screen.height / 10 * 8.8f,
                Screen.width * 0.31f,
                Screen.height * 0.1f), "OK");
            if (needsClose)
            {
                // Dropping the reference lets UnloadUnusedAssets release the background; it is
                // loaded again the next time the shop opens.
                ItensBG = null;

                Resources.UnloadUnusedAssets();

                // Hands control to cam2 with guiStatus 2, leaving only cam2 enabled.
                TGameManager.instance.guiStatus = 2;
                cam1.enabled = false;
                cam2.enabled = true;
                cam3.enabled = false;
                cam4.enabled = false;
                cam5.enabled = false;
            }

            // Icons go first because they fill playerInventario and lista, which the detail panel
            // and the click test rely on.
            ExibeIcones();
            ExibeItemSelecionado();
            ClickItem();

            // Saves and restores GUI.color so the orange tint applies only to msg.
            var guicolor = GUI.color;
            GUI.color = new Color(1, 0.6f, 0, 1);

            GUI.Label(new Rect(
                Screen.width / 10 * 0.4f,
                Screen.height / 10 * 6.9f,
                Screen.width * 0.4f,
                Screen.height * 0.2f),
                 msg);
            GUI.color = guicolor;
        }
    }

    /// <summary>
    /// Walks every item from the game manager and draws each purchasable one in a grid that starts
    /// at 52% of the width and 10% of the height, four cells per row, each 9.7% wide and 13% high.
    /// Example: the sixth shown item has col 1 and row 1, so its left is 0.617 of the width and its
    /// top 0.23 of the height.
    /// </summary>
    private void ExibeIcones()
    {
        if (playerInventario == null)
        {
            playerInventario = (TInventario)player.GetComponent(typeof(TInventario));
        }

        // Without an inventory nothing is drawn or registered, and lista keeps its previous
        // contents.
        if (playerInventario == null)
        {
            return;
        }

        TItem itemLoja = null;

        var maxItens = TGameManager.instance.GetItenslen();

        var row = 0;
        var col = 0;

        Rect posIcone;

        Texture2D icone = null;

        var iAux = 0;

        // ADICIONA ITENS COMPRAVEIS NA LISTA

        var novaLista = false;

        for (int i = 0; i < maxItens; i++)
        {
            itemLoja = TGameManager.instance.GetItem(i);

            // Items with tipo 2 stay listed even when owned; every other item disappears once the
            // inventory has it.
            if (itemLoja.tipo == 2 || !playerInventario.HasItem(itemLoja))
            {
                iAux++;
                posIcone = new Rect(
                    Screen.width * (0.52f + (0.097f * col)),
                    Screen.height * (0.1f + (0.13f * row)),
                    Screen.width * 0.097f,
                    Screen.height * 0.13f);

                // The icon texture is loaded from Resources for each shown item on every pass.
                icone = (Texture2D)Resources.Load("Textures/" + itemLoja.icone, typeof(Texture2D));

                GUI.DrawTexture(posIcone, icone);

                col++;
                if (col > 3)
                {
                    row++;
                    col = 0;
                }

                // novaLista marks the call that created lista, so items are pushed only once.
                // Later calls only draw and reuse the stored rectLoja. Setting lista to null
                // forces a rebuild.
                if (lista == null)
                {
                    lista = new Array();
                    novaLista = true;
                }
                if (novaLista)
                {
                    itemLoja.rectLoja = posIcone;
                    lista.Push(itemLoja);
                }
            }
        }

        // COMPLETA COM ICONES EM BRANCO
        var comp = 20 - iAux;
        // Pads the grid to 20 cells with the pw00 icon, continuing from the current row and
        // column; with 20 or more shown items comp is zero or negative and no blanks are drawn.
        for (var i = 0; i < comp; i++)
        {
            posIcone = new Rect(
                        Screen.width * (0.52f + (0.097f * col)),
                        Screen.height * (0.1f + (0.13f * row)),
                        Screen.width * 0.097f,
                        Screen.height * 0.13f);

            icone = (Texture2D)Resources.Load("Textures/pw00", typeof(Texture2D));

            GUI.DrawTexture(posIcone, icone);

            col++;
            if (col > 3)
            {
                row++;
                col = 0;
            }
        }
    }

    /// <summary>
    /// Shows name, description and price of the selected item, the required level only when it is
    /// above 1, and a Buy button.
    /// </summary>
    private void ExibeItemSelecionado()
    {
        if (itemSelecionado == null)
        {
            return;
        }

        GUI.Label(new Rect(
            Screen.width * 0.05f,
            Screen.height * 0.28f,
            Screen.width * 0.3f,
            Screen.height * 0.09f), itemSelecionado.nome);
        GUI.Label(new Rect(
            Screen.width * 0.05f,
            Screen.height * 0.4f,
            Screen.width * 0.4f,
            Screen.height * 0.12f), itemSelecionado.descricao);
        GUI.Label(new Rect(
            Screen.width * 0.05f,
            Screen.height * 0.55f,
            Screen.width * 0.4f,
            Screen.height * 0.12f), "Price: $" + itemSelecionado.preco);

        if (itemSelecionado.levelRequired > 1)
        {
            GUI.Label(new Rect(
                Screen.width * 0.05f,
                Screen.height * 0.6f,
                Screen.width * 0.4f,
                Screen.height * 0.12f), "Required level: " + itemSelecionado.levelRequired);
        }

        // Botão COMPRAR
        bool hasPressed = GUI.Button(new Rect(
            Screen.width / 10 * 0.5f,
            Screen.height / 10 * 8.8f,
            Screen.width * 0.2f,
            Screen.height * 0.1f), "Buy");

        if (hasPressed)
        {
            if (itemSelecionado.tipo == 2)
            {
                // Tipo 2 items are capped: a purchase is refused once qtd reaches 10.
                if (itemSelecionado.qtd >= 10)
                {
                    msg = "Max amount is " + 10;
                    return;
                }
            }

            // BuyItem returns null on success, otherwise a message to show.
            var retMsg = playerInventario.BuyItem(itemSelecionado);
            if (retMsg != null)
            {
                msg = retMsg;
            }
            else
            {
                // A null lista makes the next ExibeIcones rebuild it, so a newly owned item leaves
                // the grid and the rects are recomputed.
                lista = null;
                itemSelecionado = null;
            }
        }
    }

    /// <summary>
    /// Without multitouch, a click counts only on the event where the left mouse button goes down;
    /// with multitouch, every active touch is tested on each call, not only new ones.
    /// </summary>
    private void ClickItem()
    {
        var clickPos = new Vector2();

        if (!Input.multiTouchEnabled)
        {
            if (Input.GetMouseButtonDown(0))
            {
                clickPos = Input.mousePosition;
                CheckItem(clickPos);
            }
        }
        else
        {
            foreach (Touch touch in Input.touches)
            {
                clickPos = new Vector2(touch.position.x, touch.position.y);
                CheckItem(clickPos);
            }
        }
    }

    /// <summary>
    /// Flips y from screen space (origin bottom-left) into GUI space (origin top-left) before
    /// testing the stored rects; the first rect containing the point wins.
    /// </summary>
    private void CheckItem(Vector2 aPos)
    {
        if (lista == null)
        {
            return;
        }

        aPos.y = Screen.height - aPos.y;

        TItem tempItem = null;

        for (var i = 0; i < lista.length; i++)
        {
            tempItem = lista[i] as TItem;

            if (tempItem.rectLoja.Contains(aPos))
            {
                itemSelecionado = tempItem;

                // For items with precoTipo 2, the inventory recalculates the price before it is
                // shown.
                if (tempItem.precoTipo == 2)
                {
                    playerInventario.CalculaPreco(tempItem);
                }

                msg = string.Empty;
                break;
            }
        }
    }

    public virtual void Main()
    {
    }
}
