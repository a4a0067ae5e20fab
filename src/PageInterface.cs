/*
 * Base page for game screens. OnInit stores the GameControl and page index, the mute handlers
 * follow GameData flags, and feedback and Facebook actions go to the platform interface. Only one
 * Popup can be open at a time. The rate and recommended-app popups each pass a chain of checks and
 * end with a cooldown check that also records the current time. PopUpCloseHandle frees the popup
 * slot before it acts on the button name, so a "nolike" answer can open the thanks popup at once.
 */
using UnityEngine;
using System.Collections;


public class PageInterface : AdapteInterface
{
	/// <summary>
	/// Minimum gap, in publicMethods.GetTimes() units, between rate popups; PopTuiTime does the
	/// same for the recommended-app popup.
	/// </summary>
	public static int PopRateTime = 10000;
	public static int PopTuiTime = 10000;
	
	[HideInInspector]
	public GameControl Control;
	[HideInInspector]
	public int PAGE_INDEX;
	protected string PageName = "PageInterface";
	protected bool init = false;
	public Popup PopUp_link;
	/// <summary>
	/// Holds the single open popup; each Show method returns early while it is non-null, and within
	/// this class only PopUpCloseHandle clears it.
	/// </summary>
	private Popup PopupObj;
	
	
	
	public virtual void OnInit(GameControl game,int PAGE_INDEX, Hashtable Para = null)
	{
		Control =  game;
		this.PAGE_INDEX = PAGE_INDEX;
	}
	
	public void MusicSelectHandle()
	{
		if(GameData.music)
		{
			Control.Music.UnMute();
		}
		else
		{
			Control.Music.Mute();
		}
	}
	
	public void SoundSelectHandle()
	{
		if(GameData.sound)
		{
			Control.Sound.UnMute();
		}
		else
		{
			Control.Sound.Mute();
		}
	}
	
	
	
	
	public  void FeedBackHandle()
	{
		// Sound id GameConfig.BubbleClip is played at volume 1 with wait 0, so it is never
		// throttled. Platforms other than Android and iPhone only get the sound.
		Control.Sound.PlaySound(GameConfig.BubbleClip,1f,0f);

		if(GameData.Platform == GameConfig.ANDROID)
		{
			(GameData.GameInterface as AndroidInterface).ShowFeedBack();
		}
		else if(GameData.Platform == GameConfig.IPHONE)
		{
            (GameData.GameInterface as IphoneInterface).ShowFeedBack();
		}
		
	}
	
	public  void FaceBookHandle()
	{
		Control.Sound.PlaySound(GameConfig.BubbleClip,1f,0f);

		if(GameData.Platform == GameConfig.ANDROID)
		{
			(GameData.GameInterface as AndroidInterface).ShowFaceBook();
		}
		else if(GameData.Platform == GameConfig.IPHONE)
		{
			(GameData.GameInterface as IphoneInterface).ShowFaceBook();
		}
	}
	
	
	/// <summary>
	/// Returns false when offline. Otherwise it returns true once "LastPopRateTimes" is at least
	/// PopRateTime behind now: stored 5000 and now 16000 gives 11000 ≥ 10000. A true result saves
	/// now as the new baseline, so calling this also starts the next cooldown.
	/// </summary>
	public bool EnablePopRate()
	{
		if(GameData.NetAvailable==0){
			return false;
		}
		
		int rateTimes = GameData.ReadIntPrefs("LastPopRateTimes",0);
		int realTimes =  publicMethods.GetTimes();
		
		
		
		
		if(realTimes - rateTimes>=PopRateTime)
		{
			GameData.SaveIntPrefs("LastPopRateTimes",realTimes);
			return true;
		}
		return false;
	}
	
	
	
	public void ShowPopUpRate(bool Show)
	{
		if(GameData.Platform!=GameConfig.IPHONE)
		{
			return;
		}
		
		if( GameData.IsDebug ){
			UnityEngine.MonoBehaviour.print("ShowPopUpRate============"+GameData.RateAppId+"===="+GameData.Rated);
		}
		
		if(PopupObj!=null){
			return;
		}
		
		// Unforced calls pass with probability tuijian_Rate in 10, since Range(0,10) yields 0 to
		// 9. A rate of 3 passes on 0, 1 and 2; a rate of 0 never passes and 10 or more always
		// does.
		if(!Show)
		{
			int rate=UnityEngine.Random.Range(0,10);
			
			if(rate>=GameData.tuijian_Rate)
			{
				return;
			}
		}
		
		if(GameData.RateAppId.Equals(string.Empty) || GameData.Rated ==1)
		{
			return;
		}
		
		// The cooldown check runs last because it writes the timestamp, so earlier rejections
		// leave the cooldown untouched.
		if(!EnablePopRate()){
			return;
		}
		
		
		
		PopupObj = (Popup)Popup.Instantiate(PopUp_link);
		PopupObj.transform.parent = this.transform;
		
		
		
		// The ButtonName values set below are the strings PopUpCloseHandle compares against.
		ArrayList tempArr = new ArrayList();
		
	
		
		 
		
		poppara p0=new poppara();
		p0.type=0;
		p0.title_id=0;
		tempArr.Add(p0);
		
		
		poppara p1=new poppara();
		p1.type = 1;
		p1.title_id = 0;
		tempArr.Add(p1);
		
		
		poppara p2 = new poppara();
		p2.type = 2;
		p2.title_id = 0;
		p2.ButtonName = "like";
		
		tempArr.Add(p2 );
		
		poppara p3=new poppara();
		p3.type = 2;
		p3.title_id = 1;
		p3.ButtonName = "nolike";
		
		tempArr.Add(p3);
		
		
		
		poppara p4 = new poppara();
		p4.type = 3;
		p4.title_id = 2;
		p4.ButtonName = "close";
		tempArr.Add(p4);
		
		
		PopupObj.Game = this;
		PopupObj.init(tempArr);
		
		
	}
	
	public  void ShowThanksPop()
	{	
		// No chance or cooldown check here; the "nolike" answer reaches this after the slot has
		// been cleared.
		if(PopupObj!=null){
			return ;
		}
		PopupObj = (Popup)Popup.Instantiate(PopUp_link);
		PopupObj.transform.parent = this.transform;
		
		
		
		ArrayList tempArr = new ArrayList();
		
	
		
		 
		
		poppara p0 = new poppara();
		p0.type = 0;
		p0.title_id = 0;
		tempArr.Add(p0);
		
		
		poppara p1 = new poppara();
		p1.type = 1;
		p1.title_id = 1;
		tempArr.Add(p1);
		
		
		
		
		poppara p2 = new poppara();
		p2.type = 3;
		p2.title_id = 2;
		p2.ButtonName = "close";
		tempArr.Add(p2);
		
		
		PopupObj.Game = this;
		PopupObj.init(tempArr);
	}
	
	
	/// <summary>
	/// True only when a recommended app id is set and its "&lt;appId&gt;_tui" flag is not 1.
	/// </summary>
	public bool enableTuijian()
	{
		if(GameData.tujian_appId.Equals(string.Empty)){
			return false;
		}
		
		if(GameData.ReadIntPrefs(GameData.tujian_appId+"_tui",0)==1){
			return false;
		}
		
		return true;
		
	}
	
	public void viewTuijianApp()
	{
		// The viewed flag is saved before the store page opens, so the app is not offered again.
		// Any platform other than iPhone is sent to Google Play.
		GameData.SaveIntPrefs(GameData.tujian_appId+"_tui",1);
		
		
		
		if(GameData.Platform == GameConfig.IPHONE)
		{
			(GameData.GameInterface as IphoneInterface).OpenAppleAppPage(GameData.tujian_appId);
		}else{
			(GameData.GameInterface as AndroidInterface).OpenGooglePlay(GameData.tujian_appId);
		}
	}
	
	
	
	public void PopUpCloseHandle(string ButtonName)
	{
		// The slot is freed first so that a follow-up popup such as ShowThanksPop can open.
		PopupObj.Dispose();
		PopupObj = null;
		
		if(ButtonName.Equals("like"))
		{
			// Both answers set Rated in memory and in PlayerPrefs, which stops ShowPopUpRate from
			// offering again; "close" and unknown names only dismiss.
			GameData.Rated = 1;
			PlayerPrefs.SetInt("Rated",1);
			(GameData.GameInterface as IphoneInterface).OpenRatePage();
			
		}else if(ButtonName.Equals("nolike")){
			
			
			GameData.Rated = 1;
			PlayerPrefs.SetInt("Rated",1);
			ShowThanksPop();
			
			
		}else if(ButtonName.Equals("view")){
			
			viewTuijianApp();
			
		}else if(ButtonName.Equals("close")){
			
		}
		
	}
	
	
	/// <summary>
	/// Same cooldown pattern as EnablePopRate with its own key, which SaveKeyValue resets to 0 when
	/// the recommended app changes.
	/// </summary>
	public bool EnablePopTui()
	{
		
		
		
		if(GameData.NetAvailable==0){
			return false;
		}
		
		int tuiTime = GameData.ReadIntPrefs("LastPopTuiTimes",0);
		int realTimes =  publicMethods.GetTimes();
		
		if(realTimes - tuiTime >= PopTuiTime)
		{
			GameData.SaveIntPrefs("LastPopTuiTimes",realTimes);
			return true;
		}
		return false;
	}
	
	
	
	public void showTuijianApp(bool Show)
	{	
		if( GameData.IsDebug ){
			UnityEngine.MonoBehaviour.print("showTuijianApp============"+GameData.RateAppId+"===="+GameData.Rated+"==="+GameData.tuijian_Rate);
		}
		
		if(PopupObj!=null){
			return ;
		}
		
		if(!Show)
		{
			int rate= UnityEngine.Random.Range(0, 10);
			if(rate >= GameData.tuijian_Rate)
			{
				return ;
			}
		}
		
		// Needs both an icon and an app id from the online config. Unlike the rate popup, this one
		// is not limited to iPhone.
		if(GameData.tujian_icon.Equals(string.Empty) || GameData.tujian_appId.Equals(string.Empty))
		{
			return ;
		}
		
		if(GameData.ReadIntPrefs(GameData.tujian_appId+"_tui",0) ==1)
		{
			return ;
		}
		
		if(!EnablePopTui()){
			return ;
		}
		
		
		PopupObj = (Popup)Popup.Instantiate(PopUp_link);
		PopupObj.transform.parent = this.transform;
		
		
		
		ArrayList tempArr = new ArrayList();
		
	
		
		 
		
		poppara p0=new poppara();
		p0.type=0;
		p0.title_id=2;
		tempArr.Add(p0);
		
		
		poppara p1 = new poppara();
		p1.type = 4;
		
		tempArr.Add(p1);
		
		
		poppara p2 = new poppara();
		p2.type = 2;
		p2.title_id = 3;
		p2.ButtonName = "view";
		
		tempArr.Add(p2 );
		
		
		poppara p3 = new poppara();
		p3.type = 3;
		p3.title_id = 2;
		p3.ButtonName = "close";
		tempArr.Add(p3);
		
		
		PopupObj.Game = this;
		PopupObj.init(tempArr);
		
	}
	
	
	
	public virtual void Dispose()
	{		
		Control = null;
		Destroy(this.gameObject);
	}
}
