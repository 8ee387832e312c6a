/*
 * Draws a skill screen with Unity's immediate-mode GUI whenever cam5 is enabled, and lets the
 * player pick a power and learn it. Each OnGUI pass draws the background, lays out every power
 * from the game manager in a two-column grid, and shows the selected power's details. A Learn
 * button appears only when the power is not yet available. The pass then tests mouse or touch
 * input against the rects stored on the powers. The selected power is drawn with its highlighted
 * icon, and pressing OK frees the background and returns to cam1.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class NPC_Cam_Skills : MonoBehaviour
{
    public Camera cam1;

    public Camera cam2;

    public Camera cam3;

    public Camera cam4;

    public Camera cam5;

    /// <summary>
    /// Public, but Start overwrites it whenever a CameraRelative object is found.
    /// </summary>
    public Transform player;

    private TInventario playerInventario;

    /// <summary>
    /// Power shown in the detail panel; null until a grid cell is clicked, and null again after a
    /// successful LearnPoder.
    /// </summary>
    private TPoder itemSelecionado;

    /// <summary>
    /// Powers in grid order with their rectLoja; nothing in this class resets it, so it is built on
    /// the first icon pass and reused afterwards.
    /// </summary>
    private Array lista;

    private string msg;

    private Texture2D SkillsBG;

    public GUISkin customSkin;

    public GUISkin customSkin22;

    public GUISkin customSkin32;

    private bool optionInApp;

    public NPC_Cam_Skills()
    {
        msg = string.Empty;
    }

    public virtual void Start()
    {
        var val = GameObject.Find("CameraRelative");

        if (val != null)
        {
            player = val.transform.FindChild("Player");
        }

        // tigerpackbuy is set to whether the TIGERPACK key exists in PlayerPrefs.
        if (PlayerPrefs.HasKey(TGameManager.TIGERPACK))
        {
            TGameManager.instance.tigerpackbuy = true;
        }
        else
        {
            TGameManager.instance.tigerpackbuy = false;
        }
    }

    public virtual void Update()
    {
    }
    
    public virtual void OnGUI()
    {
        // isIpad3 takes precedence over isRetina when choosing the skin.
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

        // Cam5 Skills
        if (cam5.camera.enabled)
        {

            if (SkillsBG == null)
            {
                SkillsBG = (Texture2D)Resources.Load(
                    "Textures/npc_skills",
                    typeof(Texture2D));
            }

            GUI.DrawTexture(
                new Rect(0, 0, Screen.width, Screen.height),
                SkillsBG);

            var needsClose = GUI.Button(new Rect(
                Screen.width / 10 * 5.5f,
                Screen.height / 10 * 8.5f,
                Screen.width * 0.31f,
                Screen.height * 0.1f), "OK");
            if (needsClose)
            {
                // Dropping the reference lets UnloadUnusedAssets release the background until the
                // screen is opened again.
                SkillsBG = null;

                Resources.UnloadUnusedAssets();

                // Returns to cam1 with guiStatus 1, leaving only cam1 enabled.
                TGameManager.instance.guiStatus = 1;
                cam1.enabled = true;
                cam2.enabled = false;
                cam3.enabled = false;
                cam4.enabled = false;
                cam5.enabled = false;
            }

            // Icons must run first: they set playerInventario and lista, which the Learn button
            // and the click test use.
            ExibeIcones();
            ExibeItemSelecionado();
            ClickItem();

            // msg
            var guicolor = GUI.color;
            GUI.color = new Color(1, 0.6f, 0, 1);

            GUI.Label(new Rect(
                Screen.width / 10 * 5.1f,
                Screen.height / 10 * 7.2f,
                Screen.width * 0.49f,
                Screen.height * 0.14f),
                 msg);
            GUI.color = guicolor;
        }
    }

    /// <summary>
    /// Lists every power, two per row, starting at 11% of the width and 22% of the height, with
    /// column steps of 12.5% and row steps of 16%. Example: the third power lands at col 0 and row
    /// 1, so its top is 0.38 of the height.
    /// </summary>
    private void ExibeIcones()
    {
        if (playerInventario == null)
        {
            playerInventario = (TInventario)player.GetComponent(typeof(TInventario));
        }

        if (playerInventario == null)
        {
            return;
        }

        TPoder powerLoja = null;

        var maxItens = TGameManager.instance.GetPodereslen();

        var row = 0;
        var col = 0;

        Rect posIcone;

        Texture2D icone = null;

        var iAux = 0;

        // ADICIONA ITENS COMPRAVEIS NA LISTA
        var novaLista = false;
        for (int i = 0; i < maxItens; i++)
        {
            powerLoja = TGameManager.instance.GetPoder(i);

            iAux++;
            posIcone = new Rect(
                Screen.width * (0.11f + (0.125f * col)),
                Screen.height * (0.22f + (0.16f * row)),
                Screen.width * 0.097f,
                Screen.height * 0.13f);

            icone = (Texture2D)Resources.Load("Textures/" + powerLoja.icone, typeof(Texture2D));
            // The highlighted icon is chosen by comparing the power's reference with the current
            // selection.
            if (powerLoja == itemSelecionado)
            {
                icone = (Texture2D)Resources.Load("Textures/" + powerLoja.iconeSel, typeof(Texture2D));
            }

            GUI.DrawTexture(posIcone, icone);

            col++;
            if (col > 1)
            {
                row++;
                col = 0;
            }

            // Only the pass that creates lista stores rectLoja and pushes powers; later passes
            // just draw.
            if (lista == null)
            {
                lista = new Array();
                novaLista = true;
            }
            if (novaLista)
            {
                powerLoja.rectLoja = posIcone;
                lista.Push(powerLoja);
            }
        }
    }

    /// <summary>
    /// When the power is not yet disponivel, shows the price, the required level if above 1, and a
    /// Learn button; otherwise only sets msg.
    /// </summary>
    private void ExibeItemSelecionado()
    {
        if (itemSelecionado == null)
        {
            return;
        }

        GUI.Label(new Rect(
            Screen.width * 0.525f,
            Screen.height * 0.18f,
            Screen.width * 0.3f,
            Screen.height * 0.1f),
             itemSelecionado.nome);

        GUI.Label(new Rect(
            Screen.width * 0.525f,
            Screen.height * 0.25f,
            Screen.width * 0.45f,
            Screen.height * 0.2f),
             itemSelecionado.descricao);

        if (!itemSelecionado.disponivel)
        {
            GUI.Label(new Rect(
                        Screen.width * 0.525f,
                        Screen.height * 0.42f,
                        Screen.width * 0.4f,
                        Screen.height * 0.08f),
                         "Price: $" + itemSelecionado.preco);

            if (itemSelecionado.levelRequired > 1)
            {
                GUI.Label(new Rect(
                    Screen.width * 0.525f,
                    Screen.height * 0.5f,
                    Screen.width * 0.4f,
                    Screen.height * 0.08f),
                     "Required level: " + itemSelecionado.levelRequired);
            }

            bool hasPressed = GUI.Button(new Rect(
                         Screen.width / 10 * 5.25f,
                         Screen.height / 10 * 6f,
                         Screen.width * 0.2f,
                         Screen.height * 0.1f),
                          "Learn");
            if (hasPressed)
            {
                // LearnPoder returns null on success, otherwise a message to show.
                var retMsg = playerInventario.LearnPoder(itemSelecionado);
                if (retMsg != null)
                {
                    msg = retMsg;
                }
                else
                {
                    // Clearing the selection hides the panel; msg keeps whatever text it had.
                    itemSelecionado = null;
                }
            }
        }
        else
        {
            // Rewritten on every pass while an available power is selected, so the empty msg from
            // CheckItem is replaced at once.
            msg = "You already  have learned this skill";
        }
    }

    /// <summary>
    /// Mouse clicks count only when the button goes down; with multitouch, every active touch is
    /// tested on each call.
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
    /// Flips y into GUI space and selects the first power whose rect contains the point, clearing
    /// msg.
    /// </summary>
    private void CheckItem(Vector2 aPos)
    {
        if (lista == null)
        {
            return;
        }

        aPos.y = Screen.height - aPos.y;

        TPoder tempPower = null;

        for (var i = 0; i < lista.length; i++)
        {
            tempPower = lista[i] as TPoder;

            if (tempPower.rectLoja.Contains(aPos))
            {
                itemSelecionado = tempPower;

                msg = string.Empty;
                break;
            }
        }
    }

    public virtual void Main()
    {
    }
}
