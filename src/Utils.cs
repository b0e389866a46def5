/*
 * Scales values measured against 800 by 480 to the current screen: getX(400) at width 1600 gives
 * 800; percX and percY compute the same.
 */
using UnityEngine;

public class Utils {
	
	public static  float getX(float valX)
	{
	
		float x = valX / 800 * 100;
		return x/100 * Screen.width;
	}
	
	public static  float getY(float valY)
	{
		
		float y = valY / 480 * 100;
		return y/100 * Screen.height;
	}
	
	public static  float percX(float valX)
	{
		
		float x = valX / 800 * 100;
		return x/100 * Screen.width;
	}
	
	public static  float percY(float valY)
	{
		
		float y = valY / 480 * 100;
		return y/100 * Screen.height;
	}
	
	public bool isBackKeyPressed()
	{
		return Input.GetKeyDown(KeyCode.Escape);
	}
}
