/*
 * Base MonoBehaviour for display objects that keeps Flash-style position, rotation and alpha and
 * pushes each change onto the transform or renderers. Setting x or y converts the design-space
 * point through CoordinateSystem into world units, and rotation is negated into the z euler angle.
 * onEnterFrame registers one message name that Update sends at most once per DalayTime seconds
 * until RemoveEnterFrame or Dispose clears it, while PauseRuning suspends it without
 * unregistering.
 */
using System;
using System.Collections;
using UnityEngine;

//************************* 
//@ class: BaseSprite
//@ function：作为所有视觉显示类的基类
//*************************

public class BaseSprite : MonoBehaviour {
	private bool Runing = false;
	private float LastTime = 0;
	private string UpdateHandle;
	private Hashtable UpdatePara;
	protected bool PauseRuning = false;
	
	/// <summary>
	/// Minimum seconds between frame callbacks; 0.018 allows at most about 55 calls per second.
	/// </summary>
	protected float DalayTime = 0.018f;
	private float _x;
	public float rotation {
		get{
			return _rotation;
		}
		set {
			_rotation = value;
			SetFlashRotation();
		}
	}
	
	
	public float x {
		get{
			return _x;
		}
		set {
			_x = value;
			SetFlashPostion(_x, _y);
		}	
	}
	private float _y;
	
	public float y {
		get{
			return _y;
		}
		set {
			_y = value;
			SetFlashPostion(_x,_y);
		}
	}
	
	/// <summary>
	/// Unlike y, this setter stores the value without moving the transform.
	/// </summary>
	public float Y
	{
		get 
		{
			return _y;
		}
		set 
		{
			_y = value;
		}
	}
	private float _alpha = 1;
	public float alpha {
		get { 
			return _alpha;
		} 
		set
		{
			_alpha = value;
			alphaTo(gameObject, _alpha);
		}
	}
	
	public bool visible {	
		get {
			// Any alpha above zero counts as visible, so a partly faded sprite is still visible.
			return _alpha > 0 ? true : false;
		}
		
		set {	
			if(value)
			{
				if(_alpha != 1)
				{
					alpha = 1;
				}
				if(gameObject.collider2D != null)
				{
					gameObject.collider2D.enabled = true;
				}
			} else {
				// The collider is disabled only when alpha actually changes to 0; hiding an
				// already transparent sprite leaves its collider as it is.
				if(_alpha != 0)
				{
					alpha = 0;
					if(gameObject.collider2D != null)
					{
						gameObject.collider2D.enabled = false;
					}
				}
				
			}
		}
	}
	
	public float scale {
		get {
			return transform.localScale.x;
		}
		
		set {
			transform.localScale = new Vector3(value, value, value);
		}
	}
	
	private float _rotation;
	
	//设置坐标位置
	public void SetPostion (float x, float y)
	{
		transform.position = new Vector3( CoordinateSystem.getRealPos (x), CoordinateSystem.getRealPos (y),0);
	}
	//设置坐标位置
	public void SetLocalPostion (float x, float y)
	{
		transform.localPosition = new Vector3( CoordinateSystem.getRealPos (x), CoordinateSystem.getRealPos (y),0);
	}
	
	//设置FLASH坐标系中的坐标位置
	public void SetFlashPostion (float x, float y)
	{
		_x = x;
		_y = y;
		// Example: Flash point (400, 240) becomes (0, 0) and world (0, 0); (500, 140) becomes
		// (100, 100) and then world (1, 1).
		SetPostion( CoordinateSystem.FlashXToUnityX (x), CoordinateSystem.FlashYToUnityY (y));
	}
	//设置Flash的角度
	public void SetFlashRotation () 
	{
		// A NaN rotation is only printed, and the previous euler angles stay.
		if(!float.IsNaN(_rotation))
		{
			transform.eulerAngles = new Vector3(0,0, -_rotation);
		} else {
			print("is Nan============" + _rotation);
		}
	}
	
	//改变所有子物体和自身的透明度
	private void alphaTo (GameObject target, float a) 
	{
		// Recurses into children first so the whole subtree gets the same alpha; the tint is reset
		// to white, so any other material colour is replaced.
		foreach (Transform child in target.transform)
		{
			alphaTo(child.gameObject, a);
		}
		
		if(target.renderer)
		{
			if( target.gameObject.renderer.materials.Length > 0 )
			{
				target.gameObject.renderer.materials[0].color = new Color(1,1,1,a);
			} else {
				target.gameObject.renderer.material.color = new Color(1,1,1,a);
			}
		}
		
	}
	//重载Unity自带的帧循环update
	void Update () {	
		if(Runing)
		{
			if (!PauseRuning)
				DoEnterEvent();
		}
	}
	//处理自定义的帧循环函数
	private void DoEnterEvent () 
	{
		
		// A LastTime of 0 marks a fresh registration: the first frame only starts the clock, and
		// no message is sent until DalayTime has passed.
		if(LastTime == 0) LastTime = Time.time;
		
		float ThisTime = Time.time;
		if(ThisTime - LastTime >= DalayTime)
		{
			LastTime = ThisTime;
			
			// A table with a target entry redirects the message to that PageInterface; otherwise
			// it goes to this object's components, with the table as the argument.
			if((UpdatePara != null)&& UpdatePara.Contains("target"))
			{
				(UpdatePara["target"] as PageInterface).SendMessage(UpdateHandle, UpdatePara); 
			}else{
					gameObject.SendMessage(UpdateHandle, UpdatePara); 
				
			}
	
		}
	}
	
	//添加帧循环方法
	public void onEnterFrame(string updateHandle, Hashtable updatePara)
	{
		// Resets the clock so timing restarts; a new call replaces any earlier handler, since only
		// one is stored.
		LastTime = 0;
		UpdateHandle = updateHandle;
		UpdatePara = updatePara;
		Runing = true;
	}
	//删除帧循环方法
	public void RemoveEnterFrame()
	{
		Runing = false;
		UpdateHandle = null;
		UpdatePara = null;
	}
	public bool isRunning()
	{
		return Runing;
	}
	public void Dispose()
	{
		RemoveEnterFrame();
		Destroy(gameObject);
	}
}
