/*
 * Main menu. It draws the menu buttons, a timed confirmation before wiping saved progress, and,
 * while TGameManager.inAppMenu is set, an in-app store panel in place of the menu. Play hands
 * either the saved scene or Scena01 to GameLoadControl and goes through Scena_load. Purchases and
 * restores go through IABAndroid, with waitingProducts blocking a second request and buyMsg
 * showing the status.
 */
using UnityEngine;

public class Scena_menu : MonoBehaviour
{
	private Texture2D textPnlBG;
	/// <summary>
	/// This holds the confirmation state and the time it was opened; the dialog closes by itself
	/// after 20 s.
	/// </summary>
	private bool showConfirmaReset;
	private float showConfirmaTime;
	private Rect rectMenu;
	private string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	private Texture2D storeTexture;
	public Texture2D someTexture;
	public GUISkin customSkin;
	public GUISkin customSkin22;
   public GUISkin customSkin32;
	
	public virtual void  Start()
	{
		this.textPnlBG = (Texture2D) Resources.Load("Textures/Invent3", typeof(Texture2D));
		// Purchase state comes only from whether the TIGERPACK key is present, not from its stored
		// value.
		if (PlayerPrefs.HasKey( TGameManager.TIGERPACK )) {
			TGameManager.instance.tigerpackbuy = true;
			TGameManager.msgBooster = "Xp Booster enabled";
		}
		else {
			// msgBooster is static and is not cleared here, so any text already in it stays.
			TGameManager.instance.tigerpackbuy = false;
		}
	}
	
	public virtual void  Update()
	{
	}
	
	public virtual void  OnGUI()
	{
      if (TGameManager.instance.isIpad3)
         GUI.skin = this.customSkin32;
      else
         if (TGameManager.instance.isRetina)
            GUI.skin = this.customSkin22;
         else
            GUI.skin = this.customSkin;
      // The store panel replaces the whole menu for as long as the flag is set.
      if (TGameManager.inAppMenu == true) {
         StoreGUI(); return;
      }
      else {
         GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), someTexture);
         // The first else pairs with the time check and the later else with this if. Past 20 s the
         // dialog closes and only the background is drawn that frame; within 20 s the dialog
         // shows; with no dialog, the menu buttons show.
         if (this.showConfirmaReset)
         if (Time.time > this.showConfirmaTime + 20)
            this.showConfirmaReset = false;
         else {
            // The panel is 55% by 30% of the screen and centred: at 1000x600 it is 550x180 at
            // (225, 210), and is drawn 8 pixels taller.
            float width1 = 0.55f * Screen.width;
            float height1 = 0.3f * Screen.height;
            float left = (Screen.width - width1) / 2;
            float top = (Screen.height - height1) / 2;
            Rect rect2 = new Rect(left, top, width1, height1 + 8);
            if (this.textPnlBG)
               GUI.DrawTexture(rect2, textPnlBG);
            GUI.Label(new Rect(left + 6, (float)((Screen.height) * 0.38), (float)((Screen.width) * 0.54), (float)((Screen.height) * 0.16)), "All progress of your character will be lost. Do you confirm the Reset?");
            rect2 = new Rect((float)((Screen.width) * 0.32), (float)((Screen.height) * 0.55), (float)((Screen.width) * 0.15), (float)((Screen.height) * 0.08));
            if (GUI.Button(rect2, "No"))
               this.showConfirmaReset = false;
            rect2 = new Rect((float)((Screen.width) * 0.56), (float)((Screen.height) * 0.55), (float)((Screen.width) * 0.15), (float)((Screen.height) * 0.08));
            if (GUI.Button(rect2, "Yes"))
            {
               this.showConfirmaReset = false;
               bool saveTiger = false;
               // The purchase flag survives the wipe. DeleteAll also removes "cena" and all
               // progress, then TIGERPACK is rewritten as 1, so the HasKey checks still find it.
               if (PlayerPrefs.HasKey(TGameManager.TIGERPACK))
                  saveTiger = true;
               PlayerPrefs.DeleteAll();
               if (saveTiger)
                  PlayerPrefs.SetInt(TGameManager.TIGERPACK, 1);
            }
         }
         else {
            // This button only sets the wait text and starts billing setup with key; the store
            // panel itself appears once inAppMenu becomes true.
            if (GUI.Button(new Rect((Screen.width / 10) * 1.5f, (Screen.height / 10) * 3.4f, (Screen.width) * 0.31f, (Screen.height) * 0.10f), "Store")) {
               TGameManager.instance.buyMsg = "Please wait...";
               IABAndroid.init(key);
				}
         if (GUI.Button(new Rect((Screen.width / 10) * 1.5f, (Screen.height / 10) * 4.5f, (Screen.width) * 0.31f, (Screen.height) * 0.10f), "How to Play"))
            Application.LoadLevel("Scena_instruct");
         if (GUI.Button(new Rect( (Screen.width / 10) * 1.5f, (Screen.height / 10) * 5.5f, (Screen.width) * 0.31f, (Screen.height) * 0.10f ), "Lore"))
            Application.LoadLevel ("Scena_lore");
         if (GUI.Button(new Rect((Screen.width / 10) * 1.5f, (Screen.height / 10) * 6.5f, (Screen.width) * 0.31f, (Screen.height) * 0.10f), "Reset Char"))
         {
            this.showConfirmaReset = true;
            this.showConfirmaTime = Time.time;
         }
         if (GUI.Button(new Rect((Screen.width / 10) * 6, (Screen.height / 10) * 7.5f, (Screen.width) * 0.31f, (Screen.height) * 0.10f), "Play"))
         {
            Resources.UnloadUnusedAssets();
            // Scena01 is the default unless Scena_load has saved a scene under "cena"; Scena_load
            // reads cenaToLoad after its delay.
            GameLoadControl.GetInstance().cenaToLoad = "Scena01";
            if (PlayerPrefs.HasKey("cena"))
               GameLoadControl.GetInstance().cenaToLoad = PlayerPrefs.GetString("cena");
            Application.LoadLevel("Scena_load");
         }
         // This shows the booster text set in Start, or whatever msgBooster already holds.
         GUI.Label(new Rect((Screen.width / 10) * 5.9f, (Screen.height / 10) * 8.6f, (Screen.width) * 0.4f, (Screen.height) * 0.11f), TGameManager.msgBooster);
      }
   }
	}
	
	void  StoreGUI()
	{
		if (TGameManager.inAppMenu == false)
			return;
		// The store image is loaded lazily; if the load fails, it is retried every frame.
		if (storeTexture == null)
			storeTexture = (Texture2D) Resources.Load("Textures/Unlock2", typeof(Texture2D));
		if (storeTexture != null) {
			GUI.DrawTexture(new Rect( 0, 0, Screen.width, Screen.height ), storeTexture);
		}
		// Labels are drawn in black, then the colour is restored to white for the status text and
		// the buttons.
		GUI.color = Color.black;
		GUI.Label(new Rect( (Screen.width / 10) * 5.3f, (Screen.height / 10) * 4.1f, (Screen.width) * 0.4f, (Screen.height) * 0.11f ), "Get 50% more XP for kill." ); // textStore
		GUI.Label(new Rect( (Screen.width / 10) * 5.3f, (Screen.height / 10) * 4.7f, (Screen.width) * 0.4f, (Screen.height) * 0.13f ), "Restore if you already bought it."); // textStore
		GUI.Label(new Rect( (Screen.width / 10) * 1.3f, (Screen.height / 10) * 4.5f, (Screen.width) * 0.4f, (Screen.height) * 0.11f ), "Get 5.000 coins."); // textStore
		GUI.color = Color.white;
		GUI.Label(new Rect( (Screen.width / 10) * 0.2f, (Screen.height / 10) * 8.5f, (Screen.width) * 0.7f, (Screen.height) * 0.14f ), TGameManager.instance.buyMsg); // textStore
		// GUI.Button is evaluated first, so the button is always drawn; the other conditions only
		// stop the click from acting when the pack is owned or a request is pending.
		if (GUI.Button(new Rect( (Screen.width / 10) * 5.3f, (Screen.height / 10) * 5.9f, (Screen.width) * 0.38f, (Screen.height) * 0.10f ), "Buy US$ 0.99" ) && !TGameManager.instance.tigerpackbuy && !TGameManager.instance.waitingProducts) { // botao comprar
			TGameManager.instance.buyMsg = "Please wait...";
			TGameManager.instance.waitingProducts = true;
			IABAndroid.purchaseProduct (TGameManager.TIGERPACK);
		}
		// Unlike the pack, the coins purchase does not check ownership, so it can be bought again
		// once waitingProducts clears.
		if (GUI.Button(new Rect( (Screen.width / 10) * 1f, (Screen.height / 10) * 5.9f, (Screen.width) * 0.38f, (Screen.height) * 0.10f ), "Buy US$ 0.99" ) && !TGameManager.instance.waitingProducts) { // botao comprar
			TGameManager.instance.buyMsg = "Please wait...";
			TGameManager.instance.waitingProducts = true;
			IABAndroid.purchaseProduct (TGameManager.COINSPACK);
		}
		if (GUI.Button(new Rect( (Screen.width / 10) * 5.3f, (Screen.height / 10) * 7f, (Screen.width) * 0.38f, (Screen.height) * 0.10f ), "Restore") && !TGameManager.instance.waitingProducts) { // botao restaurar
			TGameManager.instance.buyMsg = "Please wait...";
			TGameManager.instance.waitingProducts = true;
			IABAndroid.restoreTransactions ();
		}
		// Clearing the flag brings back the main menu on the next OnGUI pass.
		if (GUI.Button(new Rect( (Screen.width / 10) * 7.2f, (Screen.height / 10) * 8.5f, (Screen.width) * 0.21f, (Screen.height) * 0.10f ), "Back") ) // botao voltar
			TGameManager.inAppMenu = false;
	}
	
	public virtual void  Main()
	{
	}
}
