/*
 * Static helpers for percentage math, for scaling sizes from a 1024x768 layout to the current
 * screen, and for screen-size thresholds.
 */
using UnityEngine;

public class TUtil {

	public static float GetValorFromPercent(float aValorMain, float aPercent){
		float ret = (aValorMain * aPercent) /100;
		return ret;
	}
	
	public static float GetPercent(float aValor, float aValorMain){
		// A zero base returns 0 rather than dividing by zero.
		if(aValorMain==0)return 0;
		float ret = (aValor * 100) / aValorMain;
		return ret;
	}
	
	public static float GetPixelRelativeW(float aPixel){
		// For example, 512 on a 2048-pixel-wide screen is 50 percent, giving 1024.
		float percent = aPixel*100/1024;
		float newPixel = Screen.width * percent / 100;
		return newPixel;
	}
	public static float GetPixelRelativeH(float aPixel){
		float percent = aPixel*100/768;
		float newPixel = Screen.height * percent / 100;
		return newPixel;
	}

	// The longer side of the screen picks the larger GUI skins.
	public static bool GetIsRetina(){
		int lado = Mathf.Max(Screen.width, Screen.height);
		return lado >= 960;
	}

	public static bool GetIsPad3(){
		int lado = Mathf.Max(Screen.width, Screen.height);
		return lado >= 2048;
	}
}
