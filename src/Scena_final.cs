/*
 * End screen that draws a full-screen image with a Continue button that returns to Scena_menu.
 */
using UnityEngine;

public class Scena_final : MonoBehaviour
{
	public Texture2D someTexture;
	public GUISkin customSkin;
   public GUISkin customSkin22;
   public GUISkin customSkin32;
	
	public Scena_final()
	{
	}
	
	public virtual void  Start()
	{
	}
	
	public virtual void  Update()
	{
	}
	
	public virtual void  OnGUI()
	{
		// The skin follows the device flags set at entry: iPad 3 takes precedence over Retina, and
		// otherwise the base skin is used.
		if (TGameManager.instance.isIpad3)
			GUI.skin = this.customSkin32;
		else
		if (TGameManager.instance.isRetina)
			GUI.skin = this.customSkin22;
		else
			GUI.skin = this.customSkin;
		// The image is drawn before the button so the button stays on top.
		GUI.DrawTexture(new Rect( 0, 0, Screen.width, Screen.height ), someTexture);
		if ( GUI.Button (new Rect( (Screen.width / 10) * 3.5f, (Screen.height / 10) * 8.5f, (Screen.width) * 0.31f, (Screen.height) * 0.10f ), "Continue") )
			Application.LoadLevel ("Scena_menu");
	}
	
	public virtual void  Main()
	{
	}
}
