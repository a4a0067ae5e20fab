/*
 * Sets the shared static MouseState to MOUSEDOWN in each frame the left button goes down; nothing
 * here sets it back.
 */
using UnityEngine;

public class IMouseState : MonoBehaviour {
	public static int MOUSEUP = 0;
	public static int MOUSEDOWN = 1;
	public static int MOUSEMOVE = 2;
	
	public static int MouseState = MOUSEUP;
	
	//按下时记录, 由页面取走后变为MOUSEMOVE
	void Update() {
		if(Input.GetMouseButtonDown(0)) {
			MouseState = MOUSEDOWN;
		}
	}
}
