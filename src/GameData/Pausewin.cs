/*
 * Pause window. On opening it calls GameData.ShowInterstitial, starts the pause text animation
 * with type 3, and listens for a mouse-up on the Black button to hide itself. The close type is
 * reported to MainPage.
 */
using System.Collections;
using UnityEngine;

public class Pausewin : WindowsBase
{
	public BaseSpriteAnim PauseTxt;
	public GameButton Black;
	
	public void init()
	{
		base.init();
	}
	
	protected void WindowsIn()
	{
		GameData.ShowInterstitial();
		
		Hashtable ht = new Hashtable();
		ht.Add("Type", 3);
		PauseTxt.init(ht);
		
		Black.addEventListener(Event.EVENT_MOUSE_UP, ClosePaused);
	}
	
	public void ClosePaused()
	{
		Hide("test");
	}
	
	protected void WindowsOut(string Type)
	{
		(Game as MainPage).PauseWinCloseHandle(Type);
	}
	
	public void Dispose()
	{
		base.Dispose();
		GameObject.Destroy(this.gameObject);
	}
}
