/*
 * Static conversions between an 800 by 480 design space with a Flash-style corner origin and Unity
 * units centred on the screen with y pointing up, at 100 design pixels per unit. Reinit sets
 * XRatio and YRatio to design size over clip size for DesignToRealX and DesignToRealY.
 */
using UnityEngine;
//************************* 
//@ class: CoordinateSystem
//@ function：坐标系统
//************************* 
public class CoordinateSystem : MonoBehaviour {
	public static float Game_Width = 8f;
	public static float Game_Height = 4.8f;
	public static float Game_DesignW = 800;
	public static float Game_DesignH = 480;
	public static float XRatio = 1;
	public static float YRatio = 1;
	public static float Clip_width = Game_DesignW;
	public static float Clip_height = Game_DesignH;
	
	//初始化比例系数
	public static void Reinit(float ClipW, float ClipH){
		Clip_width = ClipW;
		Clip_height = ClipH;
		// Example: a 400 by 240 clip gives ratios of 2, so DesignToRealX(10) returns 20.
		XRatio = Game_DesignW / ClipW;
		YRatio = Game_DesignH / ClipH;
	}
	//根据根据设计图尺寸返回实际显示的尺寸[X]
	public static float DesignToRealX (float dX){
		return dX * XRatio;
	}
	//根据根据设计图尺寸返回实际显示的尺寸[Y]
	public static float DesignToRealY (float dY){
		return dY * YRatio;
	}
	
	//得到实际显示的尺寸
	public static float getRealPos (float DesignW) {
		return DesignW / 100;
	}
	
	//把Flash的X坐标值，转换为Unity的X坐标值
	public static float FlashXToUnityX (float x) {
		return x - Game_DesignW / 2;
	}
	
	//把Flash的Y坐标值，转换为Unity的Y坐标值
	public static float FlashYToUnityY (float y) {
		// Negation flips the axis: Flash y 0 maps to 240 and Flash y 480 maps to -240.
		return -y + Game_DesignH / 2;
	}
	
	//把Unity的X坐标值，转换为Flash的X坐标值
	public static float UnityXToFlashX (float x) {
		return x + Game_DesignW / 2;
	}
	
	//把Unity的Y坐标值，转换为Flash的Y坐标值
	public static float UnityYToFlashY (float y) {
		return Game_DesignH / 2 - y;
	}
}
