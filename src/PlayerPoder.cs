/*
 * Draws six power slots as a centred bar of two rows of three at the bottom of the screen, and
 * checks clicks against them. OnGUI recomputes each slot's rect on every call and writes it onto
 * the power object from the game manager. CheckPoder, run from Update, therefore tests the rects
 * left by the last GUI pass. Available powers show their normal or selected texture, loaded once
 * and cached on the power; the others show slotEmpty.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerPoder : MonoBehaviour
{
    /// <summary>
    /// Drawn for any slot whose power is not disponivel.
    /// </summary>
    public Texture2D slotEmpty;

    public PlayerPoder() {}

    public virtual void Awake()
    {
    }

    public virtual void Update()
    {
        ClickPoder();
    }

    public virtual void OnGUI()
    {
        var slotWidth = 0.09f * Screen.width;
        var slotHeight = 0.13f * Screen.height;
        // Rows are spaced by slotHeight. Example at 1024×768: slots are 92.16 wide and 99.84
        // high, the first row's top is 564.32, the second's is 666.16, and each row starts at
        // x 371.76.
        var rowTop = Screen.height - (2 * slotHeight + 4);
        float slotLeft;
        // Centres three slot widths plus 4 pixels horizontally; both rows share this left edge.
        var rowLeft = (Screen.width - ((3 * slotWidth) + 4)) / 2;
        var col = 0;

        for (var i = 0; i < 6; i++)
        {
            // Slot 3 starts the second row: the column resets and the top moves down by one slot
            // height plus 2 pixels.
            if (i == 3)
            {
                col = 0;
                rowTop += slotHeight + 2;
            }

            slotLeft = rowLeft + (slotWidth * col);
            TGameManager.instance.GetPoder(i).rect = new Rect(slotLeft, rowTop, slotWidth, slotHeight);

            if (TGameManager.instance.GetPoder(i).disponivel)
            {
                // Both textures are loaded only on the first draw of an available power and then
                // cached on it.
                if (TGameManager.instance.GetPoder(i).iconeTexture == null)
                {
                    TGameManager.instance.GetPoder(i).iconeTexture = (Texture2D)Resources.Load(
                        "Textures/" + TGameManager.instance.GetPoder(i).icone,
                         typeof(Texture2D));
                }

                if (TGameManager.instance.GetPoder(i).iconeTextureSel == null)
                {
                    TGameManager.instance.GetPoder(i).iconeTextureSel = (Texture2D)Resources.Load(
                        "Textures/" + TGameManager.instance.GetPoder(i).iconeSel,
                         typeof(Texture2D));
                }

                if (TGameManager.instance.GetPoder(i).selecionado)
                {
                    GUI.DrawTexture(TGameManager.instance.GetPoder(i).rect, TGameManager.instance.GetPoder(i).iconeTextureSel);
                }
                else
                {
                    GUI.DrawTexture(TGameManager.instance.GetPoder(i).rect, TGameManager.instance.GetPoder(i).iconeTexture);
                }
            }
            else
            {
                GUI.DrawTexture(TGameManager.instance.GetPoder(i).rect, slotEmpty);
            }

            col++;
        }
    }

    /// <summary>
    /// Mouse clicks count only on the frame the button goes down; with multitouch, every active
    /// touch is tested on each Update.
    /// </summary>
    private void ClickPoder()
    {
        var clickPos = new Vector2();

        if (!Input.multiTouchEnabled)
        {
            if (Input.GetMouseButtonDown(0))
            {
                clickPos = Input.mousePosition;
                CheckPoder(clickPos);
            }
        }
        else
        {
            foreach (Touch touch in Input.touches)
            {
                clickPos = new Vector2(touch.position.x, touch.position.y);
                CheckPoder(clickPos);
            }
        }
    }

    private void CheckPoder(Vector2 aPos)
    {
        // Converts to GUI's top-left origin, where the slots' rects are. Example: at height 768,
        // y 8 becomes 760.
        aPos.y = Screen.height - aPos.y;

        Debug.Log(" clicou " + aPos.x + " " + aPos.y);

        // Stops at the first slot containing the point and logs it with the game manager's
        // poderSelecionado icon; no selection is changed here.
        for (var i = 0; i < 6; i++)
        {
            var rect = TGameManager.instance.GetPoder(i).rect;
            Debug.Log(
                " rect x" + rect.x + " y" + rect.y +
                " w: " + rect.width +
                " h " + rect.height);
            if (rect.Contains(aPos))
            {
                Debug.Log(" contem");

                Debug.Log(" selecionou poder :" + TGameManager.instance.poderSelecionado.icone);

                break;
            }
        }
    }

    public virtual void Main()
    {
    }
}
