/*
 * A popup row that loads an image through its own `UHttp` instance and shows the texture on
 * `Images` in the "PopWin1" sorting layer. The image name and server path come from `GameData`;
 * the table passed to `init` is not read.
 */
using UnityEngine;
using System.Collections;

public class winImageload : MonoBehaviour{
	[HideInInspector]
	public Popup Popup_Root;
	[HideInInspector]
	public int height = 80;
	public UHttp UHttp_link;
	private UHttp Http;
	public GameObject Images;


	public void init(Hashtable para){
		Http = (UHttp)Instantiate(UHttp_link);
		Http.transform.parent = this.transform;
		Http.addEventListener(UHttp.EVENT_HTTP_LOCDCOMPLTE,new EventHandlerFunction(loadCompletedHandle));
		Http.addEventListener(UHttp.EVENT_HTTP_ERROR,new EventHandlerFunction(loadErrorHandle));
		// With `check` true, a cached copy in the local data folder is used if present; otherwise
		// the image is downloaded and then saved there.
		Http.Read(GameData.tujian_icon + ".png",UHttp.image,true,false,GameData.ImageServiceHost + GameData.image_Path);
	}

	public void loadCompletedHandle()
	{
		Images.renderer.sortingLayerName = "PopWin1";
		Images.renderer.sortingOrder = 1;
		Images.renderer.material.mainTexture = Http.GetTexture();
	}

	public void loadErrorHandle()
	{
		
	}
	
	public void Dispose()
	{
		// Disposes the loader first so its `GameObject` is destroyed along with this row.
		Http.Dispose();
		Http = null;
		Popup_Root = null;
		Destroy(this.gameObject);
	}
}
