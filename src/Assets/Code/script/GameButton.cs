/*
 * Button sprite that gives press feedback, either by dimming alpha or by sliding down and back
 * with iTween, and dispatches a mouse-up event to listeners on release. When LookDraging is on,
 * dragging after a press dispatches the pointer's world position as a drag event. With onceClick,
 * the collider is switched off on release. It is switched back on when the object is re-enabled
 * or, if ButtonWait is set, after ButtonWaitTime seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameButton : Sprite {
	public bool LookDraging=false;
    public float PressAlpha = 0.95f;
	private bool Draging=false;
	public bool onceClick=false;
	public int Anim_type=0;
    
	void OnMouseDown(){
		if(Anim_type==0){
			alpha = PressAlpha;
		}else if(Anim_type==1){
			// The y position is recorded before moving so OnMouseUp can slide back to it; for
			// Anim_type 1, a press moves the button down 0.06 units over 0.2 s.
			source_y=transform.position.y;
			iTween.MoveTo(this.gameObject, iTween.Hash("y", source_y-0.06f, "time",0.2f));
		}
		Draging=true;
	}
	public void SetDrag(bool T){
		this.Draging=T;
	}
	public float ButtonWaitTime = 1.0f;
	public bool ButtonWait=false;
	void OnMouseDrag(){
		// Drag events need both the LookDraging option and a press that started on this button;
		// SetDrag(false) stops them mid-drag.
		if(!LookDraging || !Draging){
			return ;
		}
		Vector3 MoveDist=Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
		DEvent evt = new DEvent(MoveDist.x,MoveDist.y);
		dispatch(DEvent.EVENT_MOUSE_DRAG_UP,evt);
	}
	private float source_y;
	void OnMouseUp(){
		if(Anim_type==0){
			alpha = 1;
		}else if(Anim_type==1){
			iTween.MoveTo(this.gameObject, iTween.Hash("y", source_y, "time",0.2f));
		}
		Draging=false;
		if(onceClick){
			if(this.gameObject.activeSelf){
				// Prefers a 2D collider and falls back to the 3D one; OnEnable, Enable, DisEnabled
				// and Enabled follow the same order.
				if(this.gameObject.GetComponent<Collider2D>()!=null){
					this.gameObject.GetComponent<Collider2D>().enabled=false;
				}else{
					this.gameObject.GetComponent<Collider>().enabled=false;
				}
				if(ButtonWait){
					StartCoroutine("Enable");
				}
			}
		}
		// The event is dispatched after the collider is disabled, so listeners run with the button
		// already blocked.
		dispatch(Event.EVENT_MOUSE_UP);
	}
	
	void OnEnable(){
		if(onceClick){
			if(this.gameObject.GetComponent<Collider2D>()!=null){
				this.gameObject.GetComponent<Collider2D>().enabled=true;
			}else{
				this.gameObject.GetComponent<Collider>().enabled=true;
			}
		}
	}
	
	IEnumerator Enable() {
		yield return new WaitForSeconds(ButtonWaitTime);
		if(this.gameObject.GetComponent<Collider2D>()!=null){
			this.gameObject.GetComponent<Collider2D>().enabled=true;
		}else{
			this.gameObject.GetComponent<Collider>().enabled=true;
		}
	}
	public void DisEnabled(){
		// Stopping a pending re-enable keeps the button disabled even when ButtonWait had
		// scheduled it.
		StopCoroutine("Enable");
		if(this.gameObject.GetComponent<Collider2D>()!=null){
			this.gameObject.GetComponent<Collider2D>().enabled=false;
		}else{
			this.gameObject.GetComponent<Collider>().enabled=false;
		}
	}
	public void Enabled(){
		if(this.gameObject.GetComponent<Collider2D>()!=null){
			this.gameObject.GetComponent<Collider2D>().enabled=true;
		}else{
			this.gameObject.GetComponent<Collider>().enabled=true;
		}
	}
	void OnDestroy(){
		StopCoroutine("Enable");
	}
}
