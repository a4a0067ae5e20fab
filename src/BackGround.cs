/*
 * Declares a Sprite subclass for the scene background that adds no behaviour.
 */
using UnityEngine;

//************************* 
//@ class: BackGround
//@ function：游戏场景背景类
//*************************

public class BackGround : Sprite {
	
	
	
	public BackGround() 
	{
		
	}
	
}
