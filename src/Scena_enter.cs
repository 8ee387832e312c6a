/*
 * Entry screen. In Start it copies its inspector-tuned gameplay factors and the device flags into
 * the shared TGameManager singleton, then calls Initialize. In OnGUI it draws a full-screen image
 * with a Start button that leads to Scena_menu.
 */
using UnityEngine;

public class Scena_enter : MonoBehaviour
{
	public float xpBotFator;
	public float xpBotFatorMax;
	public float coinsBotFator;
	public float poder1DanoFator;
	public float granaBauLevel1;
	public float granaBauLevel2;
	public float granaBauLevel3;
	public float granaBauLevel4;
	public Texture2D someTexture;
	public GUISkin customSkin;
	public GUISkin customSkin22;
   public GUISkin customSkin32;

	/// <summary>
	/// These are only defaults; values saved on the component in the scene replace them when Unity
	/// deserializes it.
	/// </summary>
	public Scena_enter()
	{
		xpBotFator = 0.1f;
		xpBotFatorMax = 1.0f;
		coinsBotFator = 1.0f;
		poder1DanoFator = 1.0f;
		granaBauLevel1 = 50.0f;
		granaBauLevel2 = 100.0f;
		granaBauLevel3 = 200.0f;
		granaBauLevel4 = 300.0f;
	}
	public virtual void  Start()
	{
		TGameManager.instance.isRetina = TUtil.GetIsRetina();
		TGameManager.instance.isIpad3 = TUtil.GetIsPad3();
		TGameManager.instance.xpBotFator = this.xpBotFator;
		TGameManager.instance.xpBotFatorMax = this.xpBotFatorMax;
		TGameManager.instance.coinsBotFator = this.coinsBotFator;
		TGameManager.instance.poder1DanoFator = this.poder1DanoFator;
		TGameManager.instance.granaBauLevel1 = this.granaBauLevel1;
		TGameManager.instance.granaBauLevel2 = this.granaBauLevel2;
		TGameManager.instance.granaBauLevel3 = this.granaBauLevel3;
		TGameManager.instance.granaBauLevel4 = this.granaBauLevel4;
		// Every factor is already on the manager by the time Initialize runs.
		TGameManager.instance.Initialize();
		TGameManager.instance.isCallRestore = false;
      // This only ever sets the flag to true; when the key is absent, the manager keeps whatever
      // value it already holds.
      if (PlayerPrefs.HasKey(TGameManager.TIGERPACK))
			TGameManager.instance.tigerpackbuy = true;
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
		GUI.DrawTexture(new Rect( 0, 0, Screen.width, Screen.height ), someTexture);
		// Screen.width / 10 is integer division: at 1024x768 the button sits at x 102*3.5 = 357
		// and y 76*8.5 = 646, and is about 317x77.
		if ( GUI.Button (new Rect( (Screen.width / 10) * 3.5f, (Screen.height / 10) * 8.5f, (Screen.width) * 0.31f, (Screen.height) * 0.10f ), "Start") )
			Application.LoadLevel ("Scena_menu");
	}
	
	public virtual void  Main()
	{
	}
}
