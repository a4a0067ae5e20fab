/*
 * Drives page navigation for the game and owns start-up. Start builds the static game data and
 * creates the platform interface once. It then opens the menu, or a lock view when the game is
 * unverified, and schedules a one-shot server data check 0.3 seconds later. A page change goes
 * through GoToPage or BackToPage to MoveScene, which places the new page beside the camera and
 * tweens the camera onto it. The tween's callback, ChangeSceneComplete, disposes the old page,
 * recentres camera and page, and initialises the new page. Gem or score changes are sent to the
 * server when the app quits or loses focus.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameControl : MonoBehaviour {
	/**
	 * 页面变量
	 */
	public  static int MENU_INDEX = 1;
	public static int MAIN_INDEX = 2;
	public static int OVER_INDEX = 3;
	public static int HIGH_INDEX = 4;
	
	
	public GameObject AndInterface;
	public GameObject IpInterface;
	
	public FlowAds FlowAdsObject;
	
	public GameObject LockUILink;
	
	/**
	 * 游戏页面
	 */
	public GameObject[] Pages;
	/**
	 * 游戏中使用的摄像机
	 */
	public ScreenAdaptation CameraObject;
	/**
	 * 游戏音乐
	 */
	public MusicManage Music;
	public SoundManage Sound;
	
	/**
	 * 游戏当前页面
	 */
	private GameObject PreGameView;
	private GameObject CurGameView;
	
	/**
	 * 游戏页面记录
	 */
	public static int GAME_BEFORE_STATE;
	public static int GAME_STATE;
	
	/**
	 * 定时器类
	 */
	public IntervalTimer Time_link;
	private IntervalTimer UpdateEventTimer;
	private IntervalTimer DelayTimer;
	
	/**
	 * 广告
	 */
	public AdS adView_link;
	private AdS adViewObj;
	
	void Start () {
		// Must run first: it creates the high-score lists that InitGameData and the pages index
		// into.
		GameData.InitAry();
		
		if(GameData.Platform == GameConfig.IPHONE) {
			
		} else {
			GameData.Phone_UUID = SystemInfo.deviceUniqueIdentifier;
		}
		
		if(GameData.IsDebug) {
			GameData.Phone_UUID = "fish312vvv";
		}
		
		GameConfig.init();
		
		// GameData.Init is static, so the platform interface is created and saved data loaded only
		// once per process, even if this scene starts again.
		if(!GameData.Init) {
			GameData.Init = true;
			
			if(GameData.Platform == GameConfig.IPHONE) {
				GameObject go = (GameObject)Instantiate(IpInterface);
				GameData.GameInterface = go.GetComponent("IphoneInterface") as IphoneInterface;
				(GameData.GameInterface as IphoneInterface).init();
				GameData.GameInterface.Control = this;
			} else  {
				GameObject go = (GameObject)Instantiate(AndInterface);
				GameData.GameInterface = go.GetComponent("AndroidInterface") as AndroidInterface;
				(GameData.GameInterface as AndroidInterface).init();
				GameData.GameInterface.Control = this;
			}
			// Runs after the interface exists because its Android package check calls into the
			// interface.
			GameData.InitGameData();
		}
		
		CameraObject.init();
		FlowAdsObject.Init();
		
		// VerifyGame is decided inside InitGameData; when it is false only the lock view is shown
		// and no page is opened.
		if(GameData.VerifyGame) {
			GAME_STATE = MENU_INDEX;
			// PreGameView is still null here, so MoveScene skips the slide and opens the menu in
			// place.
			ChangeScene(true, "Come", new Hashtable());
		} else {
			ShowLockView();
		}
		
		DelayTimer = (IntervalTimer) Instantiate(Time_link);
		DelayTimer.transform.parent = transform;
		DelayTimer.name = "Timer_" + IntervalTimer.ID;
		
		DelayTimer.ClearInterval();
		// Calls CheckServiceData by name once after 0.3 seconds.
		DelayTimer.StartIntervalOneTime("CheckServiceData",null,gameObject,0.3f,0f);
	}
	/**
	 * 检查游无线游戏数据
	 */
	public void CheckServiceData() {
		// The timer is one-shot, so it is stopped and released before the data request.
		DelayTimer.ClearInterval();
		DelayTimer.Dispose();
		
		DelayTimer = null;
		
		GameData.RequestUnityData();
		
		// RequestUnityData clears needUpdateOnline while the game is not yet activated, so in that
		// case no online config update is requested.
		if(GameData.needUpdateOnline) {
			if(GameData.Platform == GameConfig.IPHONE) {
				(GameData.GameInterface as IphoneInterface).addEventListener("Event_UpdateComplete", UpdateFishOnlineComplete);
				(GameData.GameInterface as IphoneInterface).UpdateOnlineConfig();
			} else {
				(GameData.GameInterface as AndroidInterface).addEventListener("Event_UpdateComplete", UpdateFishOnlineComplete);
				(GameData.GameInterface as AndroidInterface).UpdateOnlineConfig();	
			}
		}
	}
	
	/**
	 *	在线数据更新完成 
	 */
	public void UpdateFishOnlineComplete(CEvent C_data) {
		UpdateEvent result = C_data.data as UpdateEvent;
		
		// Acts only on a success state; an ad is created only when IAd_Show is 1 and the stored ad
		// unit is longer than 10 characters.
		if(result.state != null && result.state == "success") {
			if(GameData.IAd_Show == 1) {
				if(GameData.IAd_Unit.Length > 10) {
					if(UpdateEventTimer != null) {
						UpdateEventTimer.ClearInterval();
					}
					CreateAd();
				}
			} else if(GameData.IAd_Show == 0) {
				
			}
		}else {
			
		}
	}
	
	
	/**
	 * 创建广告条 
	 */
	public void CreateAd() {
		
	}
	
	/**
	 * 显示锁定
	 */
	public void ShowLockView() {
		// Parented under this object so it lives with the controller.
		GameObject lock_go = (GameObject)Instantiate(LockUILink);
		lock_go.transform.parent = transform;
	}
	
	/**
	 * 显示广告条 
	 */
	public void ShowAd() {
	}
	
	/**
	 * 隐藏广告条
	 */
	public void HideAd() {
	}
	
	/**
	 * 跳出全屏广告
	 */
	public void ShowInterstitial() {
	}
	
	/// <summary>
	/// Disposes the page that was left. Each page type is cast before Dispose because subclass
	/// methods such as HighPage.Dispose are declared without override, so a call through a
	/// PageInterface reference would reach only the base version.
	/// </summary>
	private void ChearBeforeScene() {
		
		if(PreGameView != null) {
			// Flow ads are hidden on every page change; the new page shows them again if it needs
			// them.
			FlowAdsObject.HideFlowAds();
			PageInterface page = PreGameView.GetComponent("PageInterface") as PageInterface;
			if(page is MenuPage) {
				(page as MenuPage).Dispose();
			} else if (page is MainPage) {
				(page as MainPage).Dispose();
			} else if (page is OverPage) {
				(page as OverPage).Dispose();
			} else if (page is HighPage) {
				(page as HighPage).Dispose();
			} else {
				page.Dispose();
			}
			// Cleared so a second call does nothing.
			PreGameView = null;
		}
	}
	
	/// <summary>
	/// Passes this controller, the current page id and the parameters to the new page's OnInit,
	/// casting for the same reason as in ChearBeforeScene; an unknown page type is disposed
	/// instead.
	/// </summary>
	private void InitCurentScene(Hashtable Para) {
		if(CurGameView != null) {
			PageInterface page = CurGameView.GetComponent("PageInterface") as PageInterface;
			if(page is MenuPage) {
				(page as MenuPage).OnInit(this,GAME_STATE, Para);
			} else if (page is MainPage) {
				(page as MainPage).OnInit(this,GAME_STATE, Para);
			} else if (page is OverPage) {
				(page as OverPage).OnInit(this,GAME_STATE, Para);
			} else if (page is HighPage) {
				(page as HighPage).OnInit(this,GAME_STATE, Para);
			} else {
				if(GameData.IsDebug) {
					print("Page Not Exits");
				}
				page.Dispose();
			}
		}
	}
	
	/// <summary>
	/// With move set, starts the slide. Without it, finishes the change: disposes the old page,
	/// snaps the new page to the origin and the camera to x 0 at z -10 (keeping y), then
	/// initialises the page, so the page starts only after the slide ends.
	/// </summary>
	private void ChangeScene(bool move, string MoveDirect, Hashtable Para) {
		if(move) {
			MoveScene(MoveDirect,Para);
		} else {
			ChearBeforeScene();
			
			CurGameView.transform.position = new Vector3(0,0,0);
			CameraObject.gameObject.transform.position = new Vector3(0,CameraObject.gameObject.transform.position.y,-10);
			InitCurentScene(Para);
		}
	}
	
	/// <summary>
	/// Called by the tween when the camera arrives, with the table given as oncompleteparams.
	/// </summary>
	public void ChangeSceneComplete(Hashtable Para) {
		ChangeScene(false, "Come",Para);
	}
	
	private void MoveScene(string direct, Hashtable Para) {
		// GAME_STATE must already hold the target page id; an id outside 1 to the Pages length
		// throws.
		GameObject obj = Pages[GAME_STATE-1];
		
		// GoToPage and BackToPage null CurGameView, so each change makes a fresh page instance.
		if(CurGameView == null) {
			CurGameView = (GameObject)Instantiate(obj);
			CurGameView.transform.parent = transform;
		}
		
		if(direct.Equals("Come")) {
			// On the first page of a session there is nothing to slide from, so the change
			// completes at once.
			if(PreGameView == null) {
				ChangeScene(false,"Come",Para);
				return ;
			}
			// The new page sits one game width to the right and the camera tweens there in half a
			// second; ChangeSceneComplete then moves both back to x 0, so each completed change
			// ends centred.
			CurGameView.transform.position = new Vector3(CoordinateSystem.Game_Width,0,CurGameView.transform.position.z);
			iTween.MoveTo(CameraObject.gameObject,iTween.Hash("x",CoordinateSystem.Game_Width,"time",0.5f,"oncompletetarget",gameObject,"oncompleteparams",Para,"oncomplete","ChangeSceneComplete"));
		} else if(direct.Equals("Back")) {
			// Back places the page on the left and slides even when no page was open. Any other
			// direction string creates the page but neither moves nor initialises it.
			CurGameView.transform.position = new Vector3(-CoordinateSystem.Game_Width,0,CurGameView.transform.position.z);
			iTween.MoveTo(CameraObject.gameObject,iTween.Hash("x",-CoordinateSystem.Game_Width,"time",0.5f,"oncompletetarget",gameObject,"oncompleteparams",Para,"oncomplete","ChangeSceneComplete"));
		}
	}
	
	/// <summary>
	/// Shifts the current page into PreGameView and records the old and new ids before sliding in
	/// from the right; a null Para becomes an empty table so OnInit always receives one.
	/// </summary>
	public void GoToPage(int Page_id, Hashtable Para) {
		PreGameView = CurGameView;
		CurGameView = null;
		GAME_BEFORE_STATE = GAME_STATE;
		GAME_STATE = Page_id;
		ChangeScene(true,"Come",Para == null ? new Hashtable() : Para);
	}
	
	/// <summary>
	/// Same as GoToPage but the page slides in from the left.
	/// </summary>
	public void BackToPage(int Page_id, Hashtable Para) {
		PreGameView = CurGameView;
		CurGameView = null;
		GAME_BEFORE_STATE = GAME_STATE;
		GAME_STATE = Page_id;
		ChangeScene (true,"Back",Para == null ? new Hashtable() : Para);
	}

	/// <summary>
	/// Only the name menu is handled; other names do nothing.
	/// </summary>
	public void BackChangePage(string page, Hashtable Para) {
		if(page.Equals("menu")) {
			BackToPage(MENU_INDEX,Para == null ? new Hashtable() : Para);	
		}
	}
	
	/// <summary>
	/// Opens the main page with an empty parameter table.
	/// </summary>
	public void LevelSelectHandle(int lev) {
		Hashtable Para = new Hashtable ();
		
		GoToPage(MAIN_INDEX, Para);
	}
	
	void OnApplicationQuit() {
		// Saves when gems changed since the last save or the current level mode is flagged for
		// submission; SaveDataToServer clears both flags.
		if(GameConfig.GemChange || (GameData.CanSubmitToServer != null && (bool)GameData.CanSubmitToServer[GameData.levelMode_Index])) {
			GameData.SaveDataToServer();
		}
		
	}
	
	void OnApplicationFocus(bool focusStatus) {
		
		// Saves on losing focus, using the same test as OnApplicationQuit.
		if(!focusStatus) {
			if(GameConfig.GemChange || (GameData.CanSubmitToServer != null && (bool)GameData.CanSubmitToServer[GameData.levelMode_Index])) {
				GameData.SaveDataToServer();
			}
		}
	}
}
