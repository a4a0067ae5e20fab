/*
 * Counts a displayed score up toward a target in steps of tmp_add per tick, using NumEffect's
 * score display and BaseSprite's frame callback. Change adds to the pending amount, picks a tick
 * interval from its size and starts ScoreAddScore, optionally after a coroutine delay. Each tick
 * moves score, calls ShowScore and sends updateCallback. When nothing is pending the count stops
 * and Callback is sent to CallbackTarget.
 */
using System;
using System.Collections;
using UnityEngine;
//*************************
//@ class: ChangeTweenNum
//@ function：显示变化的数字
//*************************

public class ChangeTweenNum: NumEffect {
	private int AddScore;
	private string Callback;
	private GameObject CallbackTarget;
	private string updateCallback;
	private float delay;
	private int tmp_add = 5;//每帧数增加的数量
	public ChangeTweenNum () {
		Name="ChangeTweenNum";
	}
	public  void reInit(int initScore) 
	{
		reInit();
		score = initScore;
		AddScore = 0;
		tmp_add = 5;
		ShowScore();
	}
	public new void init(GameScoreScript Target,int tScore, Hashtable Value)
	{
		base.init(Target, tScore, Value);
		Callback = (string)Value["Callback"];
		updateCallback = (string)Value["updateCallback"];
		CallbackTarget = (GameObject)Value["CallbackTarget"];
		AddScore = 0;
		ShowScore();
	}
	public void Change(Hashtable Value)
	{
		base.Change(Value);
		int addre = (int)Value["Score"];
		int add = (int)Value["add"];
		tmp_add = add;
		// An add of 0 falls back to a step of 5, since a zero step would never drain AddScore.
		if(tmp_add == 0) tmp_add = 5;
		AddScore += addre;
		//播放数字动态的值
		if(AddScore<30)
		{
			// Small totals tick slowly: under 30 every 0.2 s, under 100 every 0.02 s, anything
			// larger every 0.01 s.
			DalayTime = 0.2f;
		}else if(AddScore<100)
		{
			DalayTime =0.02f;
		}else if( AddScore>300)
		{
			DalayTime = 0.01f;
		}else
		{
			DalayTime =0.01f;
		}
		// Any running count is unregistered before restarting, so repeated calls merge into one
		// count over the combined AddScore.
		RemoveEnterFrame();	
		if(Value.Contains("delay"))
		{
			delay = (float)Value["delay"];
		}else{
			delay = 0;
		}
		
		if(delay > 0)
		{
			// Restarting the coroutine means only the most recent delay is waited for.
			StopCoroutine("DelayDoHandle");
			StartCoroutine("DelayDoHandle");	
		}else{
			//开启定时器
			onEnterFrame("ScoreAddScore",null);
		}

	}
	
	IEnumerator DelayDoHandle()
	{
		
		yield return new WaitForSeconds (delay);
		
		onEnterFrame("ScoreAddScore",null);
		
		
	}
	
	public void ScoreAddScore()
	{
		if(AddScore>0)
		{
			
			// Example: 12 pending with a step of 5 adds 5, then 5, then the remaining 2 over three
			// ticks.
			if(AddScore-tmp_add>=0)
			{
				score+=tmp_add;
				AddScore-=tmp_add;
			}
			else
			{
				score+=AddScore;
				AddScore=0;
			}
			ShowScore();
			
			//执行加分回调
			if((updateCallback!=null)&&(CallbackTarget!=null))
			{
				CallbackTarget.SendMessage(updateCallback);

			}
		}
		else {
			//停止定时执行
			RemoveEnterFrame();
			AddScore=0;
			//制定加分用的回调函数
			if((Callback!=null)&&(CallbackTarget!=null))
			{
				CallbackTarget.SendMessage(Callback);
			}
		}	
	}	
	
	public void Dispose () {
		
		StopCoroutine("DelayDoHandle");
		
		Callback = null;
		CallbackTarget = null;
		Destroy(gameObject);
	}
}
