/*
 * The popup header row: it instantiates `title[title_id]` as a child, 1.1 to the right and
 * slightly below the row's origin.
 */
using UnityEngine;
using System.Collections;

public class wintop : MonoBehaviour{
	[HideInInspector]
	public int height = 42;
	public GameObject[] title;
	
	public void init(Hashtable para){
		int title_id = (int)para["title_id"];
		GameObject title_wrap = (GameObject)Instantiate(title[title_id]);
		title_wrap.transform.parent = this.transform;
		// `height`/3 is integer division: 42 gives 14, then 14/200 × 4 = 0.28 down.
		title_wrap.transform.position = new Vector3(this.transform.position.x + 1.1f, this.transform.position.y - height/3/200f*4, this.transform.position.z);
	}
	
	public void Dispose()
	{
		Destroy(this.gameObject);
	}
}
