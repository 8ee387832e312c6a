/*
 * Draws an immediate-mode inventory screen while cam3 is enabled. The screen has frame textures, a
 * three-tab panel (plain view, base attributes, derived status), a reserve item grid, an in-use
 * item grid, and a popup for one selected item with Equip or Unequip. Update handles taps on the
 * tab strip and help icon. OnGUI draws everything and then reads item taps through ClickItem. Both
 * click paths skip taps inside rectPopUp, which ShowItemSelecionado sets on each pass. Item hit
 * tests use the rectLoja values stored while the grids are drawn, so a grid must be drawn before
 * its taps can count. A successful swap clears both cached lists so they are rebuilt on the next
 * pass.
 */
using UnityEngine;
using System;

using UnityScript.Lang;

[Serializable]
public class NPC_Cam_Invent : MonoBehaviour
{
    /// <summary>
    /// Source of the TAtributos and TInventario components. The display methods fetch them the
    /// first time they are needed.
    /// </summary>
    public Transform player;
    /// <summary>
    /// The OK button toggles cam1 to cam5 and camMapa. Whether cam3 is enabled decides if Update
    /// and OnGUI do anything at all.
    /// </summary>
    public Camera cam1;
    public Camera cam2;
    public Camera cam3;
    public Camera cam4;
    public Camera cam5;
    /// <summary>
    /// Start overwrites whatever is assigned here with the camera of the object named "CameraGate".
    /// </summary>
    public Camera camMapa;


    /// <summary>
    /// Cached on first use from player and kept for the life of the component.
    /// </summary>
    private TInventario playerInventario;
    private TAtributos playerAtributos;

    /// <summary>
    /// Item shown in the popup. Null means no popup. A tap on a grid cell sets it; Close or a
    /// successful swap clears it.
    /// </summary>
    private TItem itemSelecionado;
    /// <summary>
    /// Reserve items paired with the hit rectangle (rectLoja) from their drawn cell. It stays null
    /// until a pass draws at least one reserve item, and InverteItem nulls it so every rectangle is
    /// rebuilt.
    /// </summary>
    private UnityScript.Lang.Array listaReserva;
    /// <summary>
    /// Same role as listaReserva for the in-use grid, but items are only added on the pass that
    /// creates the list.
    /// </summary>
    private UnityScript.Lang.Array listaUsado;

    /// <summary>
    /// 1 is the plain view, 2 shows attributes, 3 shows status. CheckViewClick sets it from the
    /// band of the tab strip that was tapped.
    /// </summary>
    private int currentView = 1;

    /// <summary>
    /// Frame and panel textures. LoadTextures loads them on demand, and UnloadTextures drops them
    /// when the OK button closes the screen.
    /// </summary>
    private Texture2D textEsquerda;
    private Texture2D textDireita;
    private Texture2D textSup;
    private Texture2D textInf;

    private Texture2D inventTexture;

    private Texture2D tabView;
    private Texture2D tabAttributes;
    private Texture2D tabStatus;
    /// <summary>
    /// Tab strip area, fixed in Start. CheckViewClick splits its height into three equal bands, one
    /// per view.
    /// </summary>
    private Rect rectView;

    private Texture2D popUpTexture;
    /// <summary>
    /// Popup area for the current pass. It stays an empty Rect when no item is selected, so
    /// Contains is false and taps pass through.
    /// </summary>
    private Rect rectPopUp;

    private Texture2D helpTexture;
    private Rect rectHelp;
    /// <summary>
    /// While true, OnGUI draws only the help page, and the tab strip ignores taps.
    /// </summary>
    private bool exibeHelp=false;

    /// <summary>
    /// Holds the GUI color across the highlighted headings in ExibeHelp.
    /// </summary>
    private Color colPreviousGUIColor;

    /// <summary>
    /// One of these three skins is chosen at the start of each OnGUI pass from the device flags.
    /// </summary>
    public GUISkin customSkin;
    public GUISkin customSkin22;
    public GUISkin customSkin32;

    public virtual void Start()
    {
        // The inspector value is replaced here. The OK button later disables this camera.
        camMapa = GameObject.Find("CameraGate").camera;

        // Example on a 1024x768 screen: left is 421.9, top 61.4, width 104.0 and height 328.0.
        // Each tab band is then about 109.3 px tall.
        float left    = Screen.width*0.412f;
        float top     = Screen.height*0.08f;
        float width   = Screen.width*0.1016f;
        float height  = Screen.height*0.4271f;

        rectView  = new Rect(left, top, width, height);

        // Same x and width as rectView, placed just below it. rectView ends at 50.71% of the
        // height, and this area starts at 52%.
        rectHelp = new Rect(Screen.width*0.412f, Screen.height*0.52f, Screen.width*0.1016f, Screen.height*0.14f);
    }

    private void LoadTextures()
    {
        // Each texture is loaded only while its field is null, so calling this on every OnGUI pass
        // costs only null checks after the first load. A missing resource stays null, and the draw
        // calls check for that.
        if(textEsquerda == null)
        {
            textEsquerda =(Texture2D)Resources.Load("Textures/npc_invent01", typeof(Texture2D));
        }

        if(textDireita == null)
        {
            textDireita =(Texture2D)Resources.Load("Textures/npc_invent04", typeof(Texture2D));
        }
        
        if(textSup == null)
        {
            textSup =(Texture2D)Resources.Load("Textures/npc_invent02", typeof(Texture2D));
        }
        
        if(textInf == null)
        {
            textInf =(Texture2D)Resources.Load("Textures/npc_invent03", typeof(Texture2D));
        }

        if(inventTexture == null)
        {
            inventTexture =(Texture2D)Resources.Load("Textures/Invent", typeof(Texture2D));
        }

        if(tabView == null)
        {
            tabView =(Texture2D)Resources.Load("Textures/tab1", typeof(Texture2D));
        }

        if(tabAttributes == null)
        {
            tabAttributes =(Texture2D)Resources.Load("Textures/tab2", typeof(Texture2D));
        }

        if(tabStatus == null)
        {
            tabStatus =(Texture2D)Resources.Load("Textures/tab3", typeof(Texture2D));
        }

        if(popUpTexture == null)
        {
            popUpTexture =(Texture2D)Resources.Load("Textures/Invent2", typeof(Texture2D));
        }

        if(helpTexture == null)
        {
            helpTexture =(Texture2D)Resources.Load("Textures/help", typeof(Texture2D));
        }
    }

    private void UnloadTextures()
    {
        // Dropping these references and then calling UnloadUnusedAssets lets the textures be
        // freed. The next time the screen is shown, LoadTextures loads them again.
        if(textEsquerda != null)textEsquerda=null;
        if(textDireita  != null)textDireita=null;
        if(textSup      != null)textSup=null;
        if(textInf      != null)textInf=null;
        if(inventTexture != null)inventTexture=null;
        if(tabView != null)tabView=null;
        if(tabAttributes != null)tabAttributes=null;
        if(tabStatus != null)tabStatus=null;
        if(popUpTexture != null)popUpTexture=null;
        if(helpTexture != null)helpTexture=null;

        Resources.UnloadUnusedAssets(); 
    }

    /// <summary>
    /// Taps on the tab and help areas count only while the screen is shown (cam3 enabled).
    /// </summary>
    public virtual void Update()
    {
        if(cam3.camera.enabled == false) return;

        Vector2 guiPos = default(Vector2);

        if(!Input.multiTouchEnabled)
        {
            // A press counts only when the mouse axes report no movement in that frame, so a press
            // made during a drag does not switch tabs or toggle help.
            if(Input.GetMouseButtonDown(0) && Input.GetAxis("Mouse X") == 0 && Input.GetAxis("Mouse Y") == 0)
            {
                // Input uses a bottom-left origin and GUI rects use top-left, so y is flipped. For
                // example, mouse y 700 on a 768-high screen becomes GUI y 68.
                guiPos = new Vector2(Input.mousePosition.x, (Screen.height - Input.mousePosition.y));

                CheckViewClick(guiPos);

            }
        }
        else
        {
            // Each touch that began this frame is handled on its own, so two fingers landing on
            // the help icon together toggle it twice.
            foreach(Touch touch in Input.touches)
            {
                if(touch.phase!= TouchPhase.Began) continue;
                guiPos = new Vector2(touch.position.x, Screen.height - touch.position.y);

                CheckViewClick(guiPos);
            }
        }
    }

    public virtual void OnGUI()
    {
        //controle da skin
        if(TGameManager.instance.isIpad3)GUI.skin = customSkin32;
        else
        if(TGameManager.instance.isRetina) GUI.skin = customSkin22;
        else GUI.skin = customSkin;


        if(cam3.camera.enabled == true)
        {
            LoadTextures();

            // The left strip covers the first 5% of the width and the right texture covers the
            // right half. The top and bottom bands fill the gap between them above 10% and below
            // 70% of the height. The grids are drawn on top of the right half and the bottom band.
            if(textEsquerda != null)GUI.DrawTexture(new Rect(0, 0, Screen.width*0.05f, Screen.height), textEsquerda);
            if(textDireita  != null)GUI.DrawTexture(new Rect(Screen.width*0.5f, 0, Screen.width*0.5f, Screen.height), textDireita);

            if(textSup != null)GUI.DrawTexture(new Rect(Screen.width*0.05f, 0, Screen.width*0.45f, Screen.height*0.1f), textSup);
            if(textInf != null)GUI.DrawTexture(new Rect(Screen.width*0.05f, Screen.height*0.7f, Screen.width*0.45f, Screen.height*0.3f), textInf);

            // On the plain view tab this area stays undrawn. The other two tabs get the inventory
            // backdrop behind their text.
            if(currentView!=1)
                if(inventTexture != null)GUI.DrawTexture(new Rect(Screen.width*0.05f, Screen.height*0.1f, Screen.width*0.4434f, Screen.height*0.6016f), inventTexture);

            // The help page replaces all other content, including the grids, the popup and the OK
            // button.
            if(!exibeHelp)
            {
                ExibeButtonsView();

                if(currentView == 2)
                    ExibeAtributos();
                else if(currentView == 3)
                    ExibeStatus();

                ExibeIconesReservas();
                ExibeIconesUsados();

                // Reset on every pass so the popup blocks taps only while an item is selected.
                // ShowItemSelecionado fills it again when it draws.
                rectPopUp = new Rect();
                ShowItemSelecionado();
                // Item taps are read after the popup is drawn, so a tap selects a new item that
                // shows from the next pass on. A tap on the popup does not reach the cells under it.
                ClickItem();

                // Screen.width/10 uses integer division before the float multiply. With a width of
                // 1024 that gives 102 * 6.1 = 622.2 px.
                if(GUI.Button(new Rect(Screen.width/10*6.1f, Screen.height/10*8.5f, Screen.width*0.3f,Screen.height*0.1f),"OK"))
                {
                    // After closing, only cam2 stays enabled and guiStatus becomes 2. With cam3
                    // disabled, Update and OnGUI both stop at their first check.
                    UnloadTextures();

                    TGameManager.instance.guiStatus=2;
                    cam1.enabled=false;
                    cam2.enabled=true;
                    cam3.enabled=false;
                    cam4.enabled=false;
                    cam5.enabled=false;
                    camMapa.enabled= false;
                }
            }
            else
                ExibeHelp();
        }
    }

    private void ExibeHelp()
    {
        // The previous color is restored after each yellow heading, so the description text keeps
        // the skin's color.
        colPreviousGUIColor = GUI.color;
        Color highLightColor = new Color(1f,0.9f,0.0f,1f);


        // The page covers 96% of the screen, centered with a 2% margin on each side. Rows step
        // down by 8% of the height.
        float width = Screen.width*0.96f;
        float height = Screen.height*0.96f;
        float x = (Screen.width - width)/2;
        float y = (Screen.height - height )/2;

        Rect r = new Rect(x, y, width, height);

        int linha = 0;

        float col = Screen.width*0.25f;

        if(popUpTexture)
            GUI.DrawTexture(r, popUpTexture);

        // There are ten rows, from row 0 (the title) to row 9. Row 9 starts at 74% of the height
        // plus 8 px, above the Ok button at 89%.
        GUI.Label( new Rect(x+8, y+8+linha*Screen.height*0.08f, col, Screen.height*0.07f),"Compositions");
        linha=linha+1;
        GUI.color =highLightColor;
        GUI.Label( new Rect(x+8, y+8+linha*Screen.height*0.08f, col, Screen.height*0.07f),"HP:");
        GUI.color = colPreviousGUIColor;
        GUI.Label( new Rect(x+8+col, y+8+linha*Screen.height*0.08f, Screen.width*0.7f,Screen.height*0.8f),"Strength (70%) and vitality (30%).");
        linha=linha+1;
        GUI.color =highLightColor;
        GUI.Label( new Rect(x+8, y+8+linha*Screen.height*0.08f, col, Screen.height*0.07f),"HP Recovery:");
        GUI.color = colPreviousGUIColor;
        GUI.Label( new Rect(x+8+col, y+8+linha*Screen.height*0.08f, Screen.width*0.7f,Screen.height*0.7f),"Vitality.");
        linha=linha+1;
        GUI.color =highLightColor;
        GUI.Label( new Rect(x+8, y+8+linha*Screen.height*0.08f, col, Screen.height*0.07f),"Damage:");
        GUI.color = colPreviousGUIColor;
        GUI.Label( new Rect(x+8+col, y+8+linha*Screen.height*0.08f, Screen.width*0.7f,Screen.height*0.7f),"Strength(50%),dexterity(40%) and agility(10%).");
        linha=linha+1;
        GUI.color =highLightColor;
        GUI.Label( new Rect(x+8, y+8+linha*Screen.height*0.08f, col, Screen.height*0.07f),"Atk speed:");
        GUI.color = colPreviousGUIColor;
        GUI.Label( new Rect(x+8+col, y+8+linha*Screen.height*0.08f, Screen.width*0.7f,Screen.height*0.7f),"agility(80%) and dexterity(20%).");
        linha=linha+1;
        GUI.color =highLightColor;
        GUI.Label( new Rect(x+8, y+8+linha*Screen.height*0.08f, col, Screen.height*0.07f),"Armor:");
        GUI.color = colPreviousGUIColor;
        GUI.Label( new Rect(x+8+col, y+8+linha*Screen.height*0.08f, Screen.width*0.7f,Screen.height*0.7f),"Strength(60%) and dexterity(40%).");
        linha=linha+1;
        GUI.color =highLightColor;
        GUI.Label( new Rect(x+8, y+8+linha*Screen.height*0.08f, col, Screen.height*0.07f),"Speed:");
        GUI.color = colPreviousGUIColor;
        GUI.Label( new Rect(x+8+col, y+8+linha*Screen.height*0.08f, Screen.width*0.7f,Screen.height*0.7f),"Agility.");
        linha=linha+1;
        GUI.color =highLightColor;
        GUI.Label( new Rect(x+8, y+8+linha*Screen.height*0.08f, col, Screen.height*0.07f),"Magic Attack:");
        GUI.color = colPreviousGUIColor;
        GUI.Label( new Rect(x+8+col, y+8+linha*Screen.height*0.08f, Screen.width*0.7f,Screen.height*0.7f),"Intelligence(70%) and mentality(30%).");
        linha=linha+1;
        GUI.color =highLightColor;
        GUI.Label( new Rect(x+8, y+8+linha*Screen.height*0.08f, col, Screen.height*0.07f),"Magic delay:");
        GUI.color = colPreviousGUIColor;
        GUI.Label( new Rect(x+8+col, y+8+linha*Screen.height*0.08f, Screen.width*0.7f,Screen.height*0.7f),"Mentality(70%) and intelligence(30%).");
        linha=linha+1;
        GUI.color =highLightColor;
        GUI.Label( new Rect(x+8, y+8+linha*Screen.height*0.08f, col, Screen.height*0.07f),"Magic armor:");
        GUI.color = colPreviousGUIColor;
        GUI.Label( new Rect(x+8+col, y+8+linha*Screen.height*0.08f, Screen.width*0.7f,Screen.height*0.7f),"Mentality(60%) and intelligence(40%).");
        linha=linha+1;

        // Tapping the help icon also closes the page, because CheckViewClick toggles exibeHelp
        // before it looks at the flag.
        if(GUI.Button( new Rect(Screen.width*0.4f, Screen.height*0.89f, Screen.width*0.2f,Screen.height*0.08f),"Ok"))
            exibeHelp=false;


    }

    /// <summary>
    /// Tap handler for the tab strip and help icon. A tap inside rectHelp toggles the help page;
    /// otherwise a tap inside rectView picks a tab by which third of its height was hit, unless
    /// the help page covers it. A tap on the item popup reaches neither.
    /// </summary>
    private void CheckViewClick(Vector2 aPos)
    {
            // The check order matters. The popup is tested first, then help, and the tab strip
            // only when help is hidden.
            if(rectPopUp.Contains(aPos)) return;

            if(rectHelp.Contains(aPos))
            {
                exibeHelp = !exibeHelp;
            }
            else
            {
                if(!rectView.Contains(aPos) || exibeHelp) return;

                // Example with rectView.y 61.44 and height 328: a tap at y 200 gives tabCima
                // 138.56 against unTab 109.33, which selects view 2. A tap exactly on a band
                // boundary goes to the upper tab because the comparison is <=.
                float tabCima 	= aPos.y - rectView.y;
                float unTab    	= rectView.height/3;

                if(tabCima <= unTab)
                    currentView = 1;
                else if(tabCima <= unTab*2)
                    currentView = 2;
                else
                    currentView = 3;
            }
    }

    private void ExibeButtonsView()
    {
        // Only one strip image is drawn, chosen by currentView. Any value other than 1 or 2 draws
        // the status image.
        if(currentView == 1)
        {
            if(tabView)
                GUI.DrawTexture(rectView, tabView);
        }
        else if(currentView == 2)
        {
            if(tabAttributes)
                GUI.DrawTexture(rectView, tabAttributes);
        }
        else
        {
            if(tabStatus)
                GUI.DrawTexture(rectView, tabStatus);
        }
        
        // Drawn in rectHelp, the same rectangle Update uses for help taps.
        if(helpTexture)
            GUI.DrawTexture(rectHelp, helpTexture);
    }

    private void ExibeAtributos()
    {
        // The player is expected to carry a TAtributos component. There is no null return here as
        // there is in the grid methods.
        if(playerAtributos == null)
        {
            playerAtributos = (TAtributos) player.GetComponent(typeof(TAtributos));
        }

        // Six rows placed 8% of the height apart, starting at 12%.
        Rect r = new Rect(Screen.width*0.06f, Screen.height*0.12f, Screen.width*0.25f, Screen.height*0.08f);
        GUI.Label( r,"Strength :" + playerAtributos.forca);
        r = new Rect(Screen.width*0.06f, Screen.height*0.2f, Screen.width*0.25f, Screen.height*0.08f);
        GUI.Label( r,"Vitality :" + playerAtributos.constituicao);
        r = new Rect(Screen.width*0.06f, Screen.height*0.28f, Screen.width*0.25f, Screen.height*0.08f);
        GUI.Label( r,"Dexterity  :" + playerAtributos.dextreza);
        r = new Rect(Screen.width*0.06f, Screen.height*0.36f, Screen.width*0.25f, Screen.height*0.08f);
        GUI.Label( r,"Agility  :" + playerAtributos.agilidade);
        r = new Rect(Screen.width*0.06f, Screen.height*0.44f, Screen.width*0.25f, Screen.height*0.08f);
        GUI.Label( r,"Intelligence  :" + playerAtributos.inteligencia);
        r = new Rect(Screen.width*0.06f, Screen.height*0.52f, Screen.width*0.25f, Screen.height*0.08f);
        GUI.Label( r,"Mentality  :" + playerAtributos.mentalidade);
    }

    private void ExibeStatus()
    {
        if(playerAtributos == null)
        {
            playerAtributos = (TAtributos) player.GetComponent(typeof(TAtributos));
        }

        // Nine rows placed 6% of the height apart, starting at 11%. Only attack speed is
        // formatted, to two decimals.
        Rect r = new Rect(Screen.width*0.06f, Screen.height*0.11f, Screen.width*0.3f, Screen.height*0.07f);
        GUI.Label( r,"HP :" + playerAtributos.vidaPontos);
        r = new Rect(Screen.width*0.06f, Screen.height*0.17f, Screen.width*0.3f, Screen.height*0.07f);
        GUI.Label(r,"HP recovery:" + playerAtributos.vidaRecuperacao);
        r = new Rect(Screen.width*0.06f, Screen.height*0.23f, Screen.width*0.3f, Screen.height*0.07f);
        GUI.Label( r,"Damage:" + playerAtributos.danoFisico);
        r = new Rect(Screen.width*0.06f, Screen.height*0.29f, Screen.width*0.3f, Screen.height*0.07f);
        GUI.Label( r,"Attack speed:" + playerAtributos.ataqueRateFisico.ToString("0.00"));
        r = new Rect(Screen.width*0.06f, Screen.height*0.35f, Screen.width*0.3f, Screen.height*0.07f);
        GUI.Label( r,"Armor:" + playerAtributos.defesaFisico);
        r = new Rect(Screen.width*0.06f, Screen.height*0.41f, Screen.width*0.3f, Screen.height*0.07f);
        GUI.Label( r,"Speed:" + playerAtributos.velocidade);
        r = new Rect(Screen.width*0.06f, Screen.height*0.47f, Screen.width*0.3f, Screen.height*0.07f);
        GUI.Label( r,"Magic Damage:" + playerAtributos.danoMagico);
        r = new Rect(Screen.width*0.06f, Screen.height*0.53f, Screen.width*0.3f, Screen.height*0.07f);
        GUI.Label( r,"Magic Delay:" + playerAtributos.ataqueRateMagico);
        r = new Rect(Screen.width*0.06f, Screen.height*0.59f, Screen.width*0.3f, Screen.height*0.07f);
        GUI.Label( r,"Magic Armor:" + playerAtributos.defesaMagico);
    }

    private void ExibeIconesReservas()
    {
        //inventario
        if(playerInventario == null)
        {
            // Unlike the attribute views, drawing stops silently if the player has no TInventario.
            playerInventario = (TInventario) player.GetComponent(typeof(TInventario));
        }

        //valida se o componente existe no objeto
        if(playerInventario == null) return;


        TItem item = null;
        // Cells are 9.7% of the width by 13% of the height, four per row, starting at 55% of the
        // width and 10% of the height. Item cells come first, then placeholders fill the grid up
        // to 20 cells, which is five rows.
        int tamReserva = playerInventario.GetItensReservaLen();
        int linha = 0, coluna = 0;

        Rect r = new Rect();
        Texture2D icone = null;
        int exibeLength = 0;

        bool novaLista = false;

        for(int indice = 0; indice<tamReserva; indice++)
        {
            item = playerInventario.GetItemReserva(indice);
            exibeLength++;
            // Example: item index 5 falls in column 1 of row 1, so its cell starts at 64.7% of the
            // width and 23% of the height.
            r = new Rect(Screen.width*(0.55f+(0.097f*coluna)), Screen.height*(0.1f+(0.13f*linha)), Screen.width*0.097f,Screen.height*0.13f);

            // Each icon is loaded by the name in item.icone on every pass. The loaded texture is
            // not kept in a field.
            icone =(Texture2D)Resources.Load("Textures/"+item.icone, typeof(Texture2D));
            GUI.DrawTexture(r,icone);
            coluna=coluna+1;
            if(coluna > 3)
            {
                linha = linha+1;
                coluna=0;
            }

            // On later passes only items flagged novo get a new rectLoja and are appended, and
            // their flag is cleared. Other items keep the rectangle from the pass that built the
            // list. With no reserve items the list stays null, and CheckItemReserva ignores taps.
            if(listaReserva == null)
            {
                listaReserva = new UnityScript.Lang.Array();
                novaLista = true;
            }

            // novaLista stays true for the whole loop once the list is created in this call, so all
            // items of that frame get a rectangle, not just the first.
            if(novaLista)
            {
                item.rectLoja = r;
                listaReserva.Push(item);
            }
            else if(item.novo)
            {
                item.rectLoja = r;
                item.novo=false;
                listaReserva.Push(item);
            }
        }

        // Example: 7 items leave 13 placeholder cells. With more than 20 items the count is
        // negative, no placeholders are drawn, and the extra items go into rows below the fifth.
        int linhaFimInvent = 20 - exibeLength;

        for(int indice = 0; indice<linhaFimInvent; indice++)
        {
            r = new Rect(Screen.width*(0.55f+(0.097f*coluna)), Screen.height*(0.1f+(0.13f*linha)), Screen.width*0.097f,Screen.height*0.13f);
            
            icone =(Texture2D)Resources.Load("Textures/pw00", typeof(Texture2D));
            GUI.DrawTexture(r,icone);
            coluna=coluna+1;
            if(coluna > 3)
            {
                linha = linha+1;
                coluna=0;
            }
        }
    }

    private void ExibeIconesUsados()
    {
        //inventario
        if(playerInventario == null)
        {
            playerInventario = (TInventario) player.GetComponent(typeof(TInventario));
        }
        
        //valida se o componente existe no objeto
        if(playerInventario == null) return;


        TItem item = null;
        int tamUsado = playerInventario.GetItensEmUsoLen();
        int linha = 0, coluna = 0;
        
        Rect r = new Rect();
        Texture2D icone = null;
        int exibeLength = 0;

        bool novaLista = false;
        
        for(int indice = 0; indice<tamUsado; indice++)
        {
            item = playerInventario.GetItemEmUso(indice);
            exibeLength++;
            // Same cell size, starting at 8% of the width and 75% of the height. Four cells fit in
            // a single row.
            r = new Rect(Screen.width*(0.08f+(0.097f*coluna)), Screen.height*(0.75f+(0.13f*linha)), Screen.width*0.097f,Screen.height*0.13f);
            
            icone =(Texture2D)Resources.Load("Textures/"+item.icone, typeof(Texture2D));
            GUI.DrawTexture(r,icone);
            coluna=coluna+1;
            if(coluna > 3)
            {
                linha = linha+1;
                coluna=0;
            }
            
            if(listaUsado== null)
            {
                listaUsado = new UnityScript.Lang.Array();
                novaLista = true;
            }
            
            // Items are added only on the pass that creates the list, so later rectangles come
            // only from a rebuild after InverteItem nulls it.
            if(novaLista)
            {
                item.rectLoja = r;
                listaUsado.Push(item);
            }
        }
        
        // Pads the in-use row up to 4 cells with placeholders.
        int linhaFimInvent = 4 - exibeLength;
        
        for(int indice = 0; indice<linhaFimInvent; indice++)
        {
            r = new Rect(Screen.width*(0.08f+(0.097f*coluna)), Screen.height*(0.75f+(0.13f*linha)), Screen.width*0.097f,Screen.height*0.13f);
            
            icone =(Texture2D)Resources.Load("Textures/pw00", typeof(Texture2D));
            GUI.DrawTexture(r,icone);
            coluna=coluna+1;
            if(coluna > 3)
            {
                linha = linha+1;
                coluna=0;
            }
        }
    }

    private void ClickItem()
    {
        Vector2 guiPos = default(Vector2);
        
        if(!Input.multiTouchEnabled)
        {
            // Unlike Update, there is no mouse-movement check, so a press made while moving can
            // still select an item.
            if(Input.GetMouseButtonDown(0))
            {
                guiPos = new Vector2(Input.mousePosition.x, (Screen.height - Input.mousePosition.y));

                // The two grids cover separate screen areas, so a single tap selects at most one
                // item.
                CheckItemReserva(guiPos);
                CheckItemUsado(guiPos);
            }
        }
        else
        {
            foreach(Touch touch in Input.touches)
            {
                if(touch.phase!= TouchPhase.Began) continue;
                guiPos = new Vector2(touch.position.x, Screen.height - touch.position.y);

                CheckItemReserva(guiPos);
                CheckItemUsado(guiPos);
            }
        }
    }

    private void CheckItemReserva(Vector2 aPos)
    {
        // A tap inside the open popup is ignored, so a cell under the popup cannot be picked
        // through it.
        if(listaReserva == null || rectPopUp.Contains(aPos)) return;
        TItem item = null;

        // The first item in list order whose stored rectangle contains the tap is selected.
        for(int indice=0; indice<listaReserva.length;indice++)
        {
            item = listaReserva[indice] as TItem;
            if(item.rectLoja.Contains(aPos))
            {
                SetItemSelecionado(item);
                //break quebra o for
                break;
            }
        }
    }

    private void CheckItemUsado(Vector2 aPos)
    {
        if(listaUsado == null || rectPopUp.Contains(aPos)) return;
        TItem item = null;
        
        for(int indice=0; indice<listaUsado.length;indice++)
        {
            item = listaUsado[indice] as TItem;
            if(item.rectLoja.Contains(aPos))
            {
                SetItemSelecionado(item);
                //break quebra o for
                break;
            }
        }
    }

    private void SetItemSelecionado(TItem aItem)
    {
        // The popup appears on the next OnGUI pass, because ShowItemSelecionado ran before
        // ClickItem in this one.
        itemSelecionado = aItem;
    }

    private void ShowItemSelecionado()
    {

        if (itemSelecionado == null)
            return;

        // The popup is 55% of the screen, centered. On 1024x768 that is 563.2 by 422.4 at x 230.4,
        // y 172.8.
        float width = Screen.width*0.55f;
        float height = Screen.height*0.55f;
        float x = (Screen.width - width)/2;
        float y = (Screen.height - height )/2;

        Texture2D icone = null;

        Rect r = new Rect(x, y, width, height);
        // Stored before any controls are drawn, so the click checks and CheckViewClick can exclude
        // the popup area.
        rectPopUp = r;

        if(popUpTexture)
            GUI.DrawTexture(r, popUpTexture);
        else
            GUI.Box(r, string.Empty);

        // The icon cell sits in the top-left corner, with the name and the description to its
        // right.
        r = new Rect(x + 4, y + 4 , Screen.width*0.097f,Screen.height*0.13f);
        
        icone =(Texture2D)Resources.Load("Textures/"+itemSelecionado.icone, typeof(Texture2D));
        if(icone != null)
            GUI.DrawTexture(r,icone);

        r = new Rect(x + 8 + Screen.width*0.097f, y + 4, Screen.width*0.25f, Screen.height*0.08f);
        GUI.Label( r, itemSelecionado.nome);

        r = new Rect(x + 8 + Screen.width*0.097f, y + 4 + Screen.height*0.08f, Screen.width*0.26f, Screen.height*0.2f);
        GUI.Label( r, itemSelecionado.descricao);

        r = new Rect(x + 8, y + height - Screen.height*0.09f - 4, Screen.width*0.16f, Screen.height*0.09f);
        // Close sits at the bottom left. When it is pressed, the action button is not drawn in
        // this pass.
        if(GUI.Button(r,"Close"))itemSelecionado = null;
        else
        {
            r = new Rect(x + width - 8 - Screen.width*0.16f, y + height - Screen.height*0.09f - 4, Screen.width*0.16f, Screen.height*0.09f);

            // Only items with tipo 1 get an action button. Other types show just Close.
            if(itemSelecionado.tipo == 1)
            {
                if(itemSelecionado.carregando)// e o item esta carregado unequip
                {
                    // The && chain stops before GUI.Button for classe 1 or 2, so equipped items of
                    // those classes have no Unequip button at all.
                    if(itemSelecionado.classe!= 1 && 
                       itemSelecionado.classe!= 2 && 
                       GUI.Button(r,"Unequip"))
                        InverteItem(itemSelecionado,false);
                }
                else
                {
                    if(GUI.Button(r,"Equip"))
                        InverteItem(itemSelecionado,true);
                }
            }
        }
    }

    private void InverteItem(TItem aItem, bool aSubstitui)
    {
        // Fetched here because the attributes are recalculated after a successful swap.
        // playerInventario was already fetched by the grid drawing earlier in the same pass.
        if(playerAtributos == null)
        {
            playerAtributos = (TAtributos) player.GetComponent(typeof(TAtributos));
        }

        // On success, both lists are nulled so the next pass rebuilds every hit rectangle from the
        // new positions, the popup closes, and calculaAttributos runs with false. On failure,
        // nothing changes and the popup stays open.
        if(playerInventario.InverteItem(aItem, aSubstitui))
        {
            listaReserva=null;
            listaUsado = null;
            itemSelecionado=null;

            playerAtributos.calculaAttributos(false);
        }

    }
}
