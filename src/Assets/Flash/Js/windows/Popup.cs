/*
 * Builds a stacked dialog from a list of `poppara` entries. Each entry instantiates a row prefab
 * chosen by `type` (0 header, 1 message, 2 centre button, 3 bottom button, 4 image) and places it
 * below the previous one using the running `init_y`. A second pass moves every row up by half the
 * total height and left by 1.1 to centre the column, then the base `init` plays the entry
 * animation. Button rows call `DoButtonHandle`, which starts the hide tween carrying the button
 * name. When the tween finishes, `WindowsOut` forwards that name to `Game.PopUpCloseHandle`.
 */
using UnityEngine;
using System.Collections;

public class Popup : WindowsBase
{
	/// <summary>
	/// Rows in creation order. `init` fills it and `Dispose` walks it, so `Dispose` expects `init`
	/// to have run.
	/// </summary>
	private ArrayList ObjAry;
	public wintop wintop_link;
	public wintopMess wintopMess_link;
	public wincenterbutton wincenterbutton_link;
	public winButtomButton winButtomButton_link;
	public winImageload winImageload_link;
	private int window_width = 220;
	private int window_height;
	private float init_x;
	/// <summary>
	/// Running height of the rows placed so far, in the rows' `height` units; dividing by 100
	/// converts it to world units.
	/// </summary>
	private float init_y;

	public void init(ArrayList popAry)
	{
		ObjAry = new ArrayList();
		for(int i=0;i<popAry.Count;i++)
		{
			// A `type` outside 0–4 adds no row.
			poppara para = popAry[i] as poppara;
			if(para.type ==0){
				wintop link = (wintop)Instantiate(wintop_link);
				link.transform.parent = this.transform;
				// Rows are positioned relative to the popup's parent. For a header (42) followed
				// by a centre button (35), the button sits 0.42 lower and `init_y` ends at 77.
				link.transform.position = new Vector3(this.transform.parent.position.x , this.transform.parent.position.y - init_y/100 , this.transform.parent.position.z);
				
				// The height is added after placement, so each row starts where the previous one
				// ended.
				init_y += link.height;
				Hashtable tmp_para = new Hashtable();
				tmp_para.Add("title_id", para.title_id);
				link.init(tmp_para);
				ObjAry.Add(link);
			}else if(para.type ==1){ 
				wintopMess link = (wintopMess)Instantiate(wintopMess_link);
				link.transform.parent = this.transform;
				link.transform.parent = this.transform;
				link.transform.position = new Vector3(this.transform.parent.position.x , this.transform.parent.position.y - init_y/100 , this.transform.parent.position.z);
				
				init_y += link.height;
				Hashtable tmp_para = new Hashtable();
				tmp_para.Add("title_id", para.title_id);
				tmp_para.Add("ButtonName", para.ButtonName);
				link.init(tmp_para);
				ObjAry.Add(link);
			}else if(para.type ==2){
				wincenterbutton link = (wincenterbutton)Instantiate(wincenterbutton_link);
				link.transform.parent = this.transform;
				link.transform.position = new Vector3(this.transform.parent.position.x , this.transform.parent.position.y - init_y/100 , this.transform.parent.position.z);
				
				init_y += link.height;

				Hashtable tmp_para = new Hashtable();
				tmp_para.Add("title_id", para.title_id);
				tmp_para.Add("ButtonName", para.ButtonName);
				// Only button rows get `Popup_Root`, and it is set before `init` so their click
				// handlers can reach this popup.
				link.Popup_Root = this;
				link.init(tmp_para);
				ObjAry.Add(link);
			}else if(para.type ==3){ 
				winButtomButton link = (winButtomButton)Instantiate(winButtomButton_link);
				link.transform.parent = this.transform;
				link.transform.position = new Vector3(this.transform.parent.position.x , this.transform.parent.position.y - init_y/100 , this.transform.parent.position.z);
				
				init_y += link.height;

				Hashtable tmp_para = new Hashtable();
				tmp_para.Add("title_id", para.title_id);
				tmp_para.Add("ButtonName", para.ButtonName);
				link.Popup_Root = this;
				link.init(tmp_para);
				ObjAry.Add(link);
			}else if(para.type ==4){ 
				winImageload link = (winImageload)Instantiate(winImageload_link);
				link.transform.parent = this.transform;
				link.transform.position = new Vector3(this.transform.parent.position.x , this.transform.parent.position.y - init_y/100 , this.transform.parent.position.z);
				
				init_y += link.height;
				Hashtable tmp_para = new Hashtable();
				// The image row receives an empty table because it takes everything from
				// `GameData`.
				link.init(tmp_para);
				ObjAry.Add(link);
			}
		}
		// Centring needs the final total, so it runs after all rows exist. A total of 77 moves
		// each row up by 0.385.
		for(int j=0;j < ObjAry.Count;j++)
		{
			if(ObjAry[j] is wintop){
				wintop link =  ObjAry[j] as wintop;
				link.transform.position = new Vector3(link.transform.position.x - 1.1f, link.transform.position.y + init_y/2/100 , link.transform.position.z);
			}else if(ObjAry[j] is wintopMess){
				wintopMess link =  ObjAry[j] as wintopMess;
				link.transform.position = new Vector3(link.transform.position.x - 1.1f, link.transform.position.y + init_y/2/100 , link.transform.position.z);
			}else if(ObjAry[j] is wincenterbutton){
				wincenterbutton link =  ObjAry[j] as wincenterbutton;
				link.transform.position = new Vector3(link.transform.position.x - 1.1f, link.transform.position.y + init_y/2/100 , link.transform.position.z);
			}else if(ObjAry[j] is winButtomButton){
				winButtomButton link =  ObjAry[j] as winButtomButton;
				link.transform.position = new Vector3(link.transform.position.x - 1.1f, link.transform.position.y + init_y/2/100 , link.transform.position.z);
			}else if(ObjAry[j] is winImageload){
				winImageload link =  ObjAry[j] as winImageload;
				link.transform.position = new Vector3(link.transform.position.x - 1.1f, link.transform.position.y + init_y/2/100 , link.transform.position.z);
			}
		}

		
		// Runs only after layout: it assigns the window `Id`, registers it in `WinsPool` and
		// starts the entry tween.
		this.init();
	}

	public void DoButtonHandle (string Name)
	{
		// `Hide` passes `Name` as the tween's completion parameter, so it arrives in `WindowsOut`.
		this.Hide(Name);
	}

	protected void WindowsOut(string Type)
	{
		// Receives the button name when the close tween completes.
		Game.PopUpCloseHandle(Type);
	}

	public void Dispose()
	{
		// Each row is cast to its own type because the row classes share no `Dispose` contract.
		for(int i=0;i < ObjAry.Count;i++)
		{
			if(ObjAry[i] is wintop){
				wintop link =  ObjAry[i] as wintop;
				link.Dispose();
			}else if(ObjAry[i] is wintopMess){
				wintopMess link =  ObjAry[i] as wintopMess;
				link.Dispose();
			}else if(ObjAry[i] is wincenterbutton){
				wincenterbutton link =  ObjAry[i] as wincenterbutton;
				link.Dispose();
			}else if(ObjAry[i] is winButtomButton){
				winButtomButton link =  ObjAry[i] as winButtomButton;
				link.Dispose();
			}else if(ObjAry[i] is winImageload){
				winImageload link =  ObjAry[i] as winImageload;
				link.Dispose();
			}
		}

		ObjAry = null;
		
		// Returns the `Id` to the shared pool and removes it from `WinsPool` before destruction.
		base.Dispose();
		Destroy(this.gameObject);
	}
}
