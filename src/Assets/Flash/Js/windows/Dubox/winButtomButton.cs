/*
 * A popup row that shows `title[title_id]` over a background button. A mouse-up on the background
 * passes `ButtonName` to `Popup_Root.DoButtonHandle`, so `Popup_Root` must be set before a click.
 */
using UnityEngine;
using System.Collections;

public class winButtomButton : MonoBehaviour{
	[HideInInspector]
	public Popup Popup_Root;
	[HideInInspector]
	public int height = 40;
	private string ButtonName;
	public GameObject[] title;
	public GameButton ButtonBG;


	public void init(Hashtable para){
		ButtonName = (string)para["ButtonName"];

		
		int title_id = (int)para["title_id"];
		GameObject title_wrap = (GameObject)Instantiate(title[title_id]);
		title_wrap.transform.parent = this.transform;
		// The title is placed 1.1 to the right and `height`/200 down; the default 40 gives 0.2.
		title_wrap.transform.position = new Vector3(this.transform.position.x + 1.1f, this.transform.position.y - height/200f, this.transform.position.z);
		ButtonBG.addEventListener(Event.EVENT_MOUSE_UP,new EventHandlerFunction(ButtonHandle));
	}

	private void ButtonHandle()
	{
		Popup_Root.DoButtonHandle (ButtonName);
	}
	
	public void Dispose()
	{
		// Drops the popup reference before destroying the row.
		Popup_Root = null;
		Destroy(this.gameObject);
	}
}
