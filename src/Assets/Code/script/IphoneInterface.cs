/*
 * iPhone implementation of the platform interface. It binds native functions linked into the app
 * and forwards store, rating, web page, alert and startup requests to them, skipping those native
 * calls in debug mode. init calls the native startup and creates the GameCenter object used for
 * leaderboards. Ad and interstitial requests go to Control, inherited from the base class.
 */
using UnityEngine;
using System.Runtime.InteropServices;


public class IphoneInterface : PhoneInterface {
	/// <summary>
	/// "__Internal" binds each of these functions to native code statically linked into the iOS
	/// player.
	/// </summary>
	[DllImport("__Internal")]
    private static extern void _startup();
	
	[DllImport("__Internal")]
    private static extern void _ShowWainingBox(
            string strTitle,
            string strText);
	
	[DllImport("__Internal")]
    private static extern void _openAppaleShop(string appid);
	
	[DllImport("__Internal")]
    private static extern void _showAllAppaleShop(string developName);
	
	[DllImport("__Internal")]
	private static extern void _goToAppStoreRate(string appId);
	
	[DllImport("__Internal")]
    private static extern void _openWebUrl(string Url);
	
	public GameCenter GameCenter_link;
	GameCenter GameCenterObj;
	
	public void init(){
		if(!GameData.IsDebug){
			_startup();
		}
		GameCenterObj=(GameCenter)GameObject.Instantiate(GameCenter_link);
		GameCenterObj.transform.parent=transform;
	}
	public void SubmitScoreAuto(int index){
		int highscore=GameData.getHighScore(index);
		// A score is submitted only when GameCenter exists, the high score is nonzero and it beats
		// the last submitted value for that index. For example, stored 120 and new 150 submits 150
		// and records it, so a later call with 150 sends nothing.
		if(GameCenterObj!=null && highscore!=0 && highscore>(int)GameData.SubmitHighScore[index]){
			GameData.SubmitHighScore[index]=highscore;
			GameData.CanSubmitToServer[index]=true;
			GameCenterObj.SubmitScore(highscore,index);
		}
	}
	public void OpenRatePage(){
		// Empty ids and ids of five characters or fewer are ignored.
		if(!GameData.RateAppId.Equals(string.Empty) && GameData.RateAppId.Length > 5 && !GameData.IsDebug){
			_goToAppStoreRate(GameData.RateAppId);
		}
	}
	public void OpenAppleAppPage(string appleId){
		if(GameData.IsDebug){
			print ("OpenAppleAppPage==="+appleId);
		}
		if(!appleId.Equals(string.Empty) && appleId.Length > 5 && !GameData.IsDebug ){
			_openAppaleShop(appleId);
		}
	}
	public void ShowFeedBack(){
		if(!GameData.IsDebug){
			_openWebUrl(GameData.FeedBackUrl);
		}
	}
	public void ShowFaceBook(){
		if(!GameData.IsDebug){
			_openWebUrl(GameData.FaceBookUrl);
		}
	}
	public void ShowLeaderBoard(){
		if(GameCenterObj!=null){
			GameCenterObj.ShowLeaderboard();
		}
	}
	public void ShowInterstitial(){
		Control.ShowInterstitial();
	}
	public void ShowMoreGame(){
		if(GameData.IsDebug){
			print ("ShowMoreGame");
		}
		if(!GameData.IsDebug){
			// A fixed developer name is passed to the native store listing.
			_showAllAppaleShop("test");
		}
	}
	/// <summary>
	/// Score and star data are only printed on this platform.
	/// </summary>
	public void SaveScoreData(string data){
		
		print (data);
	}
	public void SaveStarData(string data){
		print (data);
	}
	public void ShowWindows(string title,string content){
		if(!GameData.IsDebug){
			_ShowWainingBox(title,content);
		}
	}
	public void GetNetWorkState(){}
	public void HideAd(){
		Control.HideAd();
	}
	public void ShowAd(){
		Control.ShowAd();
	}
}
