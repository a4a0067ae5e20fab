/*
 * Sprite that plays a short bob or pulse on its own transform, driven by BaseSprite's frame
 * callback. runAnim stores the start position or scale and registers UpdateAnimhandle, which
 * dispatches on Anim_Type: type 1 runs MoveUpAndDown and type 3 runs ScaleAnim, while other types
 * register nothing. Each animation steps through phases held in Move_Direct, timing each phase
 * from tmp_time. The bob ends itself after one rise and fall, but the pulse repeats until StopAnim
 * restores the stored start value and unregisters.
 */
using UnityEngine;

//************************* 
//@ class: BaseAnim
//@ function：变大变小
//*************************

public class BaseAnim : Sprite {
	
	
	private bool isAnim = false;
	private int Anim_Type = 1;
	private float Source_Loc_Y = 0;
	private float Source_Loc_Scale = 0;
	
	/// <summary>
	/// Bob height in local units and the duration of each half; the downward half reuses UpTime.
	/// </summary>
	private float UpDis = 0.12f;
	private float UpTime = 0.15f;
	private float DownTime = 0.8f;
	
	/// <summary>
	/// The pulse grows by ScaleBig over BigTime and shrinks back, then dips by ScaleSmall over
	/// SmallTime and returns, each relative to the start scale.
	/// </summary>
	private float ScaleBig = 0.05f;
	private float ScaleSmall = 0.22f;
	private float BigTime = 0.2f;
	private float SmallTime = 0.5f;
	
	private int Move_Direct = 0;
	
	private float tmp_time = 0 ;
	
	public BaseAnim() 
	{
		
	}
	
	public void runAnim(int  type)
	{
		// Shorter tick than BaseSprite's default, so the motion updates about every 8 ms.
		DalayTime = 0.008f;
		if(isAnim)
		{
			// Stopping first restores the previous start value, so the new run captures the rest
			// position rather than a mid-animation one.
			StopAnim();	
		}
		Anim_Type = type;
		//开启动画
		if (Anim_Type > 0) {
			switch (Anim_Type) {
			case 1:
				
				isAnim = true;
				Source_Loc_Y = transform.localPosition.y;
				tmp_time = Time.time;
				
				onEnterFrame("UpdateAnimhandle", null);
				break;
				
			case 3:
				isAnim=true;
				Source_Loc_Scale = transform.localScale.x;
				tmp_time = Time.time;

				onEnterFrame("UpdateAnimhandle", null);
				break;
	
			}
		}
		
	}
	
	public void UpdateAnimhandle()
	{
		
		switch (Anim_Type) {
		
		case 1:
				MoveUpAndDown();
			
			break;
		case 3:
			ScaleAnim();
			break;
		
		}

	}
	
	//上下游动画
	private void MoveUpAndDown()
	{
		
		// A zero tmp_time marks a new phase: this frame only records the phase start, so each
		// phase begins one tick late.
		if(tmp_time == 0)
		{
			tmp_time = Time.time;
			return ;
		}
		
		float ThisTime = Time.time;
		float diff_time = ThisTime - tmp_time ;
		
		switch (Move_Direct) {
		case 0:
			
			if(diff_time > UpTime)
			{
				Move_Direct ++ ;
				Move_Direct = Move_Direct % 4;
				
				tmp_time = 0;
			}else
			{
				
				// Progress fraction from 0 to 1; e.g. 0.075 s into the 0.15 s rise lifts the
				// object 0.06 above the start.
				float Scale = (diff_time / UpTime);
				transform.localPosition = new Vector3(transform.localPosition.x,
					Source_Loc_Y + UpDis * Scale,0);
				
			}
			break;
			
		case 1:
			
		
			if(diff_time > UpTime)
			{
				
				Move_Direct = 0;
				tmp_time = 0;
				
				// After one rise and fall the bob ends itself, and StopAnim snaps back to
				// Source_Loc_Y.
				StopAnim();
			}else
			{
				float Scale = (diff_time / UpTime);
				
				transform.localPosition = new Vector3(transform.localPosition.x,
				Source_Loc_Y + UpDis - UpDis * Scale,0);
				
			}
			
		
			
		break;
		}
	}
	
	
	
	//变大变小
	public void ScaleAnim()
	{
		if(tmp_time == 0)
		{
			tmp_time = Time.time;
			return ;
		}
		

		
		float ThisTime = Time.time;
		float diff_time = ThisTime - tmp_time ;
		
		switch (Move_Direct) {
		case 0:
			
			if(diff_time > BigTime)
			{
				Move_Direct ++ ;
				// Modulo 4 cycles the four pulse phases endlessly; only StopAnim ends a scale
				// animation.
				Move_Direct = Move_Direct % 4;
				
				tmp_time = 0;
			}else
			{
				float Scale = (diff_time / BigTime);
				transform.localScale = new Vector3(Source_Loc_Scale+ ScaleBig * Scale,
					Source_Loc_Scale + ScaleBig * Scale,0);
				
			}
			break;
			
		case 1:

			if(diff_time > BigTime)
			{
				Move_Direct ++ ;
				Move_Direct = Move_Direct % 4;
				
				tmp_time = 0;
			}else
			{
				float Scale = (diff_time / BigTime);
				
				transform.localScale = new Vector3(Source_Loc_Scale+ ScaleBig - ScaleBig * Scale,
					Source_Loc_Scale + ScaleBig- ScaleBig * Scale,0);
				
			}
			
			break;
		case 2:
			
			if(diff_time > SmallTime)
			{
				Move_Direct ++ ;
				Move_Direct = Move_Direct % 4;
				
				tmp_time = 0;
			}else
			{
				float Scale = (diff_time / SmallTime);
				// Example with start scale 1: halfway through the 0.5 s dip the scale is 1 - 0.22
				// * 0.5 = 0.89; phase 3 then grows from 0.78 back to 1.
				transform.localScale = new Vector3(Source_Loc_Scale- ScaleSmall * Scale,
					Source_Loc_Scale- ScaleSmall * Scale,0);
				
			}
			break;
			
		case 3:
			
			if(diff_time > SmallTime)
			{
				Move_Direct ++ ;
				Move_Direct = Move_Direct % 4;
				
				tmp_time = 0;
			}else
			{
				float Scale = (diff_time / SmallTime);
				transform.localScale = new Vector3(Source_Loc_Scale- ScaleSmall  + ScaleSmall * Scale,
					Source_Loc_Scale- ScaleSmall  + ScaleSmall * Scale,0);
				
				
			}
			break;
		}
	}

	//停止动画
	public void StopAnim()
	{
		// Returns unless an animation is running, so Anim_Type values other than 1 and 3 never
		// reach the switch.
		if(!isAnim){
		return;
		}
		isAnim = false;	
		//关闭动画
		switch (Anim_Type) {
		case 1:
			tmp_time = 0;
			Move_Direct = 0;
			transform.localPosition = new Vector3(transform.localPosition.x,
					Source_Loc_Y,0);
			RemoveEnterFrame();
			break;
		case 3:
			tmp_time = 0;
			Move_Direct = 0;
			transform.localScale = new Vector3(Source_Loc_Scale, Source_Loc_Scale, 0);
			RemoveEnterFrame();
			break;
		}
	}
	//暂停效果
	public void PauseEffect()
	{
	}
	//恢复效果
	public void ResumeEffect()
	{
	}
	private void OnDestroy () {
	}
}
