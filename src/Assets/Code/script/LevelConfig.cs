/*
 * Static level-progress values shared game-wide; before_level and current_level start at -1.
 */
using UnityEngine;

public class LevelConfig {
	public static int  min_level;
	public static int  total_level;
	public static int  curentPageMaxIndex=1;
	public static int  unlock_level=1000;
	
	public static int before_level=-1;
	public static int current_level=-1;
	public static int map_num=1;
	
}
