/*
 * Static helpers for two-level ArrayLists, random shuffles and integers, and a clock in whole
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class publicMethods {
	public publicMethods () {
	}

	/// <summary>
	/// With check set, an out-of-range row or column returns def; without it the index goes
	/// straight to ArrayList and can throw.
	/// </summary>
	public static int Get2AryInt(ArrayList tmpAry, int rowIndex, int colIndex, bool check, int def) {
		if (check) {
			if (rowIndex < 0 || rowIndex >= tmpAry.Count) {
				return def;
			}
			ArrayList tmp1 = tmpAry[rowIndex] as ArrayList;
			
			if (colIndex < 0 || colIndex >= tmp1.Count) {
				return def;
			}
			return (int)tmp1[colIndex];
		} else {
			ArrayList tmp1 = tmpAry[rowIndex] as ArrayList;
			return (int)tmp1[colIndex];
		}
	}
	
	/// <summary>
	/// With check set, out-of-range writes are dropped; without it they can throw.
	/// </summary>
	public static void Set2AryInt(ArrayList tmpAry, int rowIndex, int colIndex,int Value, bool check) {
		if (check) {
			if (rowIndex < 0 || rowIndex >= tmpAry.Count) {
				return;
			}
			ArrayList tmp1 = tmpAry[rowIndex] as ArrayList;
			
			if (colIndex < 0 || colIndex >= tmp1.Count) {
				return ;
			}
			tmp1[colIndex] = Value ;
		} else  {
			ArrayList tmp1 = tmpAry[rowIndex] as ArrayList;
			tmp1[colIndex] = Value;
		}
	}
	
	/// <summary>
	/// Empties TmpAry: each pass moves a random remaining element into the result, so the caller
	/// gets a shuffled copy.
	/// </summary>
	public static ArrayList RandomArray(ArrayList TmpAry) {
		ArrayList RandomAry = new ArrayList ();
		
		for (int i = TmpAry.Count; i > 0; i--) {
			int max = TmpAry.Count;
			int randomIndex = Random.Range (0, max);
			RandomAry.Add(TmpAry[randomIndex]);
			TmpAry.RemoveAt(randomIndex);
		}
		
		return RandomAry;
		
	}
	
	/// <summary>
	/// Random.Range with ints excludes max - min, so results run from min to max - 1; for example,
	/// min 3 and max 6 give 3, 4 or 5.
	/// </summary>
	public static int getRandom(int min, int max ){
		return  min + Mathf.FloorToInt(Random.Range(0,max-min));
	}
	
	/// <summary>
	/// Whole seconds since the fixed epoch below, in local time, as compared in CheckSignIn.
	/// </summary>
	public static int GetTimes() {
		System.DateTime tm = System.DateTime.Now;
		int times = (int)(tm - new System.DateTime(2000, 1, 1)).TotalSeconds;
			
		return times;
	}
}
