/*
 * Keeps a Flash-style position (`_x`, `_y`), rotation and alpha and copies each change onto the
 * Unity transform or renderers at once. Positions pass through the `CoordinateSystem` conversions.
 * From `Update`, an enter-frame loop sends a named message at most once per `DalayTime` seconds
 * after `onEnterFrame` has armed it. `Update` also records whether the left mouse button was last
 * pressed or released.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;

public class Sprite:EventDispatcher
{
    /// <summary>
    /// Set by `onEnterFrame` and cleared by `RemoveEnterFrame`. `PauseRuning` suspends the ticks
    /// without losing the handler or its parameters.
    /// </summary>
    private bool Runing = false;
    /// <summary>
    /// Zero means no tick has happened yet, and `DoEnterEvent` seeds it from `Time.time`.
    /// </summary>
    private float LastTime = 0;
    private string UpdateHandle;
    private Hashtable UpdatePara;
	protected bool PauseRuning = false;
	private float _x = 0;
	private float _y = 0;
	private float _rotation = 0;
	private int _MouseState = 0;

	/// <summary>
	/// Minimum gap in seconds between two enter-frame messages.
	/// </summary>
	protected float DalayTime = 0.018f;
	
	public Sprite()
	{
		
	}
	
	public int MouseState {
		get{
			return _MouseState;
		}
		set{
			_MouseState = value;
		}
	}
	
	public float rotation {
		get {
			return _rotation;
		}
		set {
			_rotation = value;
			SetFlashRotation ();
		}
	}
	
	/// <summary>
	/// Setting `x` or `y` sends both stored coordinates through `SetFlashPostion`, so the transform
	/// moves immediately.
	/// </summary>
	public float x {
		get {
			return _x;
		}
		set {
			_x = value;
			SetFlashPostion (_x, _y);
		}
	}

	/// <summary>
	/// Rebuilds `_x` and `_y` from the current transform without moving it, for use after the
	/// transform was changed directly.
	/// </summary>
	public void ReSetPostion()
	{
		_x = CoordinateSystem.UnityXToFlashX (transform.position.x * 100);
		_y = CoordinateSystem.UnityYToFlashY (transform.position.y * 100);
	}
	
	public float y {
		get {
			return _y;
		}
		set {
			_y = value;
			SetFlashPostion (_x, _y);
		}
	}

	/// <summary>
	/// Unlike `y`, this only stores the value and leaves the transform where it is.
	/// </summary>
	public float Y {
		get {
			return _y;
		}
		set {
			_y = value;
		}
	}
	
	float _alpha = 1;
	public float alpha {
		get {
			return _alpha;
		}
		set {
			_alpha = value;
			alphaTo(this.gameObject, _alpha);
		}
	}

	public bool visible {
        get
        {
            // Any alpha above zero counts as visible.
            return _alpha > 0 ? true : false;
        }
        set
        {
			// Showing forces alpha to 1 and enables the collider. Hiding sets alpha to 0 and
			// disables the collider inside the same check, so that only happens when alpha was not
			// already 0.
			if (value){
				if (_alpha != 1){
					this.alpha = 1;
				}
				if (this.gameObject.collider2D != null) {
					this.gameObject.collider2D.enabled = true;
				}
			}else{
				if (_alpha != 0){
					this.alpha = 0;
					if (this.gameObject.collider2D != null) {
						this.gameObject.collider2D.enabled = false;
					}
				}
			}
		}
	}
	
	public float scale {
		get {
			// Reads the x component only; the setter always writes a uniform scale.
			return this.transform.localScale.x;
		}
		set {
			this.transform.localScale = new Vector3(value, value, value);
		}
	}
	
	public void SetPostion (float x,float y) {
		transform.position =  new Vector3 (CoordinateSystem.getRealPos(x),CoordinateSystem.getRealPos(y), 0);
	}
	
	public void SetLocalPostion (float x,float y) {
		transform.localPosition =  new Vector3 (CoordinateSystem.getRealPos(x),CoordinateSystem.getRealPos(y), 0);
	}
	
	public void SetFlashPostion (float x,float y) {
		_x = x;
		_y = y;
		// Converts from Flash to Unity coordinates first, then `SetPostion` applies `getRealPos`
		// to each axis.
		SetPostion (CoordinateSystem.FlashXToUnityX(x),CoordinateSystem.FlashYToUnityY(y));
	}
	
	public void SetFlashRotation() {
		if (!float.IsNaN (_rotation)) {
			// The angle is negated before it is applied around Unity's z axis. A NaN value is
			// logged and leaves the transform unchanged.
			transform.eulerAngles = new Vector3 (0, 0, -_rotation);
		}else {
			print ("is Nan============" + _rotation);
		}
	}
	
	/// <summary>
	/// Recurses through children first, then tints only the first material white with alpha `a`,
	/// which replaces any existing tint colour.
	/// </summary>
	private void alphaTo(GameObject target,float a) {		
		foreach(Transform child in target.transform){
			alphaTo(child.gameObject,a);
		}
		
		if (target.renderer) {
			if(target.gameObject.renderer.materials.Length > 0){
				target.gameObject.renderer.materials [0].color = new Color (1, 1, 1, a);
			}else{
				target.gameObject.renderer.material.color = new Color (1, 1, 1, a);
			}
		}
	}


	void Update()
	{
		if (Runing && !PauseRuning) 
		{
			DoEnterEvent();
		}

		// `MouseState` is 1 from the press frame until the release frame, when it returns to 0.
		if(Input.GetMouseButtonDown(0)){
			_MouseState = 1;
		}else if(Input.GetMouseButtonUp(0)){
			_MouseState = 0;
		}
	}
	
	private void DoEnterEvent()
	{
		if(LastTime == 0)
		{
			LastTime = Time.time;
		}
		float t = Time.time;

		// With `DalayTime` 0.018 and the last send at 1.000, a frame at 1.010 is skipped. A frame
		// at 1.020 sends and moves `LastTime` to 1.020.
		if(t-LastTime >= DalayTime)
		{
			LastTime = t;
			// When the table has a "target", the message goes to that `PageInterface`; otherwise
			// it goes to this `gameObject`. Either way the whole table is the argument.
			if(UpdatePara != null&&UpdatePara.Contains("target"))
			{
				(UpdatePara["target"] as PageInterface).SendMessage(UpdateHandle,UpdatePara);
			}else{
				gameObject.SendMessage(UpdateHandle,UpdatePara);
			}
		}
	}
	
	public void onEnterFrame(string updateHandle,Hashtable updatePara = null)
	{
		// Resetting `LastTime` makes the first tick only seed the timer, so the first message
		// comes at least `DalayTime` after arming.
		LastTime = 0;
		UpdateHandle = updateHandle;
		UpdatePara = updatePara;
		Runing = true;
	}
	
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
		// Stops the ticks before the object is destroyed.
		this.RemoveEnterFrame();
		Destroy(this.gameObject);
	}
}
