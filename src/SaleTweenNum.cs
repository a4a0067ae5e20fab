/*
 * Score effect: each Change shows the new score and restarts a pop. The scale grows from 1 to 1.5
 * over 0.3 s, then shrinks back over another 0.3 s. It ends at exactly 1 and removes the frame
 * callback.
 */
using System.Collections;
using UnityEngine;

public  class SaleTweenNum:NumEffect {
	
	private float SaleCurTime;
	private float SaledoTime = 0.3f;
	private bool DoBack;
	
	public SaleTweenNum()
	{
		Name = "SaleTweenNum";
		DalayTime = 0.01f;
	}
	
	public override void reInit()
	{
		base.reInit();
	
		
	}
	
	public override void init(GameScoreScript Target,int tScore,Hashtable Value)
	{
		base.init(Target,tScore,Value);
		
	}
	
	public override void Change(Hashtable Value)
	{
		score = (int)Value["Score"];
		ShowScore();
		
		RemoveEnterFrame();
		DoBack = false;
		SaleCurTime = 0f;
		onEnterFrame("UpdateTween",null);
	}
	
	public void UpdateTween()
	{
		// A SaleCurTime of 0 means the phase has not started, so the first frame records
		// Time.time. For example, 0.15 s into the grow phase gives 1 + Lerp(0, 0.5, 0.5) = 1.25.
		if(SaleCurTime==0f)
		{
			SaleCurTime = Time.time;
		}
		float ct = Time.time - SaleCurTime;
		if(ct < SaledoTime)
		{
			float value=1;
			if(!DoBack){
				value = 1f + linear(0f,0.5f,ct/SaledoTime);
			}else{
				value = 1f + linear(0.5f,0f,ct/SaledoTime);
			}
			Target.transform.localScale = new Vector3(value,value,value);
			
		}else{
			if(!DoBack){
				SaleCurTime = 0f;
				DoBack = true;
			}else{
				Target.transform.localScale = new Vector3(1f,1f,1f);
				RemoveEnterFrame();
			}
			
			
		}
		
		
	}
	
	private float linear(float start, float end, float value)
	{
		return Mathf.Lerp(start, end, value);
	}
	
	
}
