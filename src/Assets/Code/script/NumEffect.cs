/*
 * Base for score animation effects attached to a GameScoreScript; subclasses override init and
 * Change, and ShowScore pushes the held score into the display.
 */
using UnityEngine;
using System.Collections;
public class NumEffect : Sprite {
	protected GameScoreScript Target=null;
	protected int score=0;
	public string Name="NumEffect";
	public virtual void reInit(){
		score=0;
	}
	
	public virtual void init(GameScoreScript Target,int score,Hashtable Value){
		this.Target=Target;
		this.score=score;
	}
	public virtual void Change(Hashtable Value){
		
	}
	public void reInit(int initScore){
		
	}
	public void ShowScore(){
		this.Target.setNumber(score);
	}
}
