using UnityEngine;

public class TUtil {

	public static float GetValorFromPercent(float aValorMain, float aPercent){
		float ret = (aValorMain * aPercent) /100;
		return ret;
	}
	
	public static float GetPercent(float aValor, float aValorMain){
		if(aValorMain==0)return 0;
		float ret = (aValor * 100) / aValorMain;
		return ret;
	}
	
	public static float GetPixelRelativeW(float aPixel){
		float percent = aPixel*100/1024;
		float newPixel = Screen.width * percent / 100;
		return newPixel;
	}
	public static float GetPixelRelativeH(float aPixel){
		float percent = aPixel*100/768;
		float newPixel = Screen.height * percent / 100;
		return newPixel;
	}
}
