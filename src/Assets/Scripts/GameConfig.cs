/*
 * Holds static game-wide settings: the gem count and its changed flag, platform codes, play-area
 * size, sound clip ids and gem rewards; init does nothing.
 */
using UnityEngine;

public class GameConfig {
	public  static int GemsNum;
	public  static bool GemChange;
	
	public static int IPHONE = 1;
	public static int ANDROID = 2;
	public static float Game_Width = 4.8f;
	public static float Game_Height = 8f;
	public static int HighScoreClip = 1;
	public static int BubbleClip = 2;
	public static int GameOverClip = 3;
	public static int ShootClip = 4;
	public static int earnGems = 5;
	public static int SignInGemNum = 2;
	
	public GameConfig () {}
	
	public static void init(){
		
	}
}
