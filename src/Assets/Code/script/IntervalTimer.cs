/*
 * Frame-driven timer that calls a named method on a target GameObject through SendMessage, in one
 * of three modes held in loopType. Mode 1 repeats every timeValue seconds. Mode 2 sends a Percent
 * value each frame until the time limit, then makes a completion call. Mode 3 fires once after the
 * time. Each start method sets the mode, handlers and delay, and LateUpdate measures elapsed time
 * from LastTime after first waiting out DelayTime. PauseTimer and ResumeTimer shift LastTime by
 * the paused span, and ClearInterval resets all state so the timer can be started again.
 */
using UnityEngine;
using System.Collections;
public class IntervalTimer : MonoBehaviour {
	/// <summary>
	/// Every constructed instance increments the shared static ID; the value is not kept per
	/// instance.
	/// </summary>
	public IntervalTimer(){
		ID++;
	}
	public static int ID=0;
	
	bool Running=false;
	bool Pause=false;
	float PauseTimes=0;
	
	[HideInInspector]
	public int Ease = 0;
	
	string updateHandle;
	GameObject updatetarget;
	Hashtable updatePara;
	
	
	float timeValue=0;
	float LastTime=0;
	float loopType;
	float DelayTime=0;
	
	string completeHandle;
	Hashtable completePara;
	
	public void UpdateTimeValue(float t){
		if(Running){
			timeValue=t;
		}
	}
	
	public void StartIntervalLoop(string OnUpdate,Hashtable OnUpdatePara, GameObject Target,float time,float delay){
		loopType=1;
		updateHandle=OnUpdate;
		updatePara=OnUpdatePara;
		updatetarget=Target;
		timeValue=time;
		DelayTime=delay;
		Running=true;
	}
	
	public void StartIntervalOneTime(string OnComplete,Hashtable OnCompletePara, GameObject Target,float time,float delay){
		loopType=3;
		updateHandle=OnComplete;
		updatePara=OnCompletePara;
		updatetarget=Target;
		timeValue=time;
		DelayTime=delay;
		Running=true;
	}
	
	public void StartIntervalLoopInTimer(string OnUpdate,Hashtable OnUpdatePara,GameObject Target,string OnComplete,
	Hashtable OnCompletePara,float Limittime,float delay){
		loopType=2;
		updateHandle=OnUpdate;
		updatePara=OnUpdatePara;
		updatetarget=Target;
		completeHandle=OnComplete;
		// Without completion parameters, the update table is reused, so the completion call
		// receives it with the last Percent value still set.
		if(OnCompletePara==null){
			completePara=OnUpdatePara;
		}else{
			completePara=OnCompletePara;
		}
		timeValue=Limittime;
		DelayTime=delay;
		Running=true;
	}
	
	void LateUpdate(){
		if(Running && !Pause){
			// LastTime of 0 means timing has not begun, and the first running frame stamps it.
			// When the delay ends, LastTime is cleared so the interval counts from the next frame
			// rather than from the start call.
			if(LastTime==0){
				LastTime=Time.time;
			}
			// The early return means no callback runs during the frame in which the delay ends.
			if(DelayTime>0){
				float CurrentTime=Time.time;
				if(CurrentTime-LastTime>=DelayTime){
					DelayTime=0;
					LastTime=0;
				}
				return;
			}
			if(loopType==1){
				float CurrentTime=Time.time;
				// LastTime moves to the firing frame's time, so with timeValue 1 and a frame
				// landing at 1.02 s, the next call is due at 2.02 s.
				if(CurrentTime-LastTime>=timeValue){
					LastTime=CurrentTime;
					if(updateHandle!=null){
						CallBack(updateHandle,updatePara);
					}
				}
			}else if(loopType==2){
				float CurrentTime=Time.time;
				if(CurrentTime-LastTime>=timeValue){
					Running=false;
					CallBack(completeHandle,completePara);
				}else{
					// With Limittime 4 and 1 s elapsed, Percent is 0.25; it stays below 1 because
					// this branch runs only while elapsed < timeValue.
					float percentValue=(CurrentTime-LastTime)/timeValue;
					if(updatePara==null){
						updatePara=new Hashtable();
					}
					if(updatePara.ContainsKey("Percent")){
						updatePara["Percent"]=percentValue;
					}else{
						updatePara.Add("Percent",percentValue);
					}
					CallBack(updateHandle,updatePara);
				}
			}else if(loopType==3){
				float CurrentTime=Time.time;
				if(CurrentTime-LastTime>=timeValue){
					Running=false;
					if(updateHandle!=null){
						CallBack(updateHandle,updatePara);
					}
				}
			}
		}
	}
	public void PauseTimer(){
		if(Running && !Pause){
			PauseTimes=Time.time;
			Pause=true;
		}
	}
	public void ResumeTimer(){
		if(Pause){
			// Paused at 5 s with LastTime 3 and resumed at 7 s, LastTime becomes 5, so elapsed
			// time picks up at the same 2 s it had when paused.
			LastTime=LastTime+Time.time-PauseTimes;
			Pause=false;
		}
	}
	public void ChangeCompletePara(object Key,object Value){
		if(updatePara.Contains(Key)){
			updatePara.Remove(Key);
		}
		updatePara.Add(Key,Value);
	}
	public object GetCompleteParavalue(object Key){
		// The entry is read and then removed; the Hashtable indexer yields null when the key is
		// absent.
		object value=updatePara[Key];
		if(updatePara.Contains(Key)){
			updatePara.Remove(Key);
		}
		return value;
	}
	public float GetOnTimeLeftTime(){
		if(Running){
			// The full time is returned before the first frame has stamped LastTime, and 0 is
			// returned when stopped or overdue.
			if(LastTime==0){
				return timeValue;
			}
			float CurrentTime=Time.time;
			float value=timeValue-(CurrentTime-LastTime);
			if(value<=0){
				return 0;
			}else{
				return value;
			}
		}else{
			return 0;
		}
	}
	public bool isRunning(){
		return Running;
	}
	void CallBack(string callbackType,object callbackPara){
		GameObject callbackTarget;
		// Without a target, messages go to this timer's own GameObject.
		if(updatetarget==null){
			callbackTarget=this.gameObject;
		}else{
			callbackTarget=updatetarget;
		}
		// A null parameter sends the message with no argument.
		if(callbackPara!=null){
			callbackTarget.SendMessage(callbackType,callbackPara);
		}else{
			callbackTarget.SendMessage(callbackType);
		}
	}
	public void ClearInterval(){
		Ease = 0;
		loopType=0;
		LastTime=0;
		DelayTime=0;
		Running=false;
		Pause=false;
		
		updateHandle=null;
		updatePara=null;
		updatetarget=null;

		completeHandle=null;
		completePara=null;
	}
	public void Dispose(){
		ClearInterval();
		Destroy(this.gameObject);
	}
}
