/*
 * Loads a promotional icon over HTTP and shows it as a tappable animated sprite; tapping it opens
 * a store page and stores a flag so the icon is not offered again. The first ShowFlowAds call with
 * nothing loaded starts the download through Init. loadCompletedHandle applies the texture and
 * sets loadAds. Only after that does ShowFlowAds display the image and hook up the button.
 */
using UnityEngine;
using System.Collections;

public class FlowAds : BaseSpriteAnim {
	public UHttp UHttp_link;
	UHttp Http;
	public GameButton ImageButton;
	public GameObject Image;
	[HideInInspector]
	public bool loadAds=false;
	public GameControl Control;
	
	void Start () {
		Image.gameObject.SetActive(false);
	}
	
	public void Init(){
		// The downloader is created only when CanShow passes; otherwise Http stays null and the
		// next ShowFlowAds call tries again.
		if(CanShow()){
			Http =  (UHttp)GameObject.Instantiate(UHttp_link);
			Http.transform.parent=this.transform;
			Http.addEventListener(UHttp.EVENT_HTTP_LOCDCOMPLTE, new EventHandlerFunction (loadCompletedHandle));
			Http.addEventListener(UHttp.EVENT_HTTP_ERROR, new EventHandlerFunction (loadErrorHandle));
			Http.Read(GameData.flowtujian_icon + ".png",UHttp.image,true,false,GameData.ImageServiceHost+GameData.image_Path);
		}
	}
	public void loadCompletedHandle(){
		Image.GetComponent<Renderer>().sortingLayerName="FlowAd";
		Image.GetComponent<Renderer>().material.mainTexture = Http.GetTexture();
		Hashtable Para = new Hashtable();
		Para.Add("Type",3);
		Para.Add("ScaleBig",0.08f);
		Para.Add("ScaleSmall",0.12f);
		init(Para);
		// loadAds gates both ShowFlowAds and HideFlowAds; it stays false after a failed download
		// because loadErrorHandle does nothing.
		loadAds=true;
	}
	public void ShowFlowAds(float xx,float yy){
		if(loadAds){
			if(GameData.NetAvailable==0){
				return ;
			}
			Image.gameObject.SetActive(true);
			SetFlashPostion(xx,yy);
			ImageButton.addEventListener(Event.EVENT_MOUSE_UP, new EventHandlerFunction (PressFlowAdsHandle));
		}else{
			// Checking Http for null stops a second download from starting while the first is
			// still pending.
			if(Http==null){
				Init();
			}
		}
	}
	public void HideFlowAds(){
		if(loadAds){
			Image.gameObject.SetActive(false);
			ImageButton.removeEventListener(Event.EVENT_MOUSE_UP, new EventHandlerFunction (PressFlowAdsHandle));
		}
	}
	public void loadErrorHandle(){
		
	}
	public void PressFlowAdsHandle(){
		if(GameData.Platform==GameConfig.IPHONE){
			(GameData.GameInterface as IphoneInterface).OpenAppleAppPage(GameData.flowtui_appleId);
		}else{
			(GameData.GameInterface as AndroidInterface).OpenGooglePlay(GameData.flowtui_appleId);
		}
		HideFlowAds();
		loadAds=false;
		// Storing 1 under the app id key makes CanShow return false from then on, so this icon is
		// not loaded again.
		GameData.SaveIntPrefs(GameData.flowtui_appleId+"_flowtui",1);
	}
	public bool CanShow(){
		// Showing requires both the icon name and the app id to be set, no stored 1 for this app
		// id, and an available network.
		if(GameData.flowtujian_icon.Equals(string.Empty) || GameData.flowtui_appleId.Equals(string.Empty)){
			return false;
		}
		if(GameData.ReadIntPrefs(GameData.flowtui_appleId+"_flowtui",0)==1){
			return false;
		}
		if(GameData.NetAvailable==0){
			return false;
		}
		return true;
	}
}
