/*
 * Bridges the game to the native Android activity. Each request method builds a two-element string
 * array of command name and payload and passes it to the activity's onEvent method, first fetching
 * the activity through init when it is still null. When GameData.IsDebug is true no native call is
 * made, so requests do nothing apart from debug prints. The public one-string methods near the end
 * take results coming back and write them into GameData and PlayerPrefs. GameData.NetAvailable,
 * the high score arrays and UserEmails change only through these callbacks.
 */
using UnityEngine;
//************************* 
//@ class: AndroidInterface
//@ function：与原生android的接口类
//*************************

public class AndroidInterface : PhoneInterface {
	
	/// <summary>
	/// Cached UnityPlayer.currentActivity; it stays null in debug mode because init fetches it only
	/// when IsDebug is false.
	/// </summary>
	private	AndroidJavaObject activity=null;
	
	void Start()
	{
		
		
		name="AndroidManager";
		// In debug mode the native activity is never looked up, so AndroidJavaClass is not
		// touched.
		if(!GameData.IsDebug)
		{
			init();		
		}

	}
	
	//初始化本地接口	
	public void init()
	{
		// This guard makes init idempotent: once the activity is cached, the repeated calls from
		// the request methods do nothing.
		if (activity == null) {
			
			name="AndroidManager";

			if(!GameData.IsDebug)
			{
				// Reads the static currentActivity field of Unity's player class; that Java
				// object's onEvent receives every command sent here.
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
				
			}
		}		
	}
	
	//显示更多应用
	public void ShowMoreGame()
	{
		// Command layout shared by all requests: element 0 is the command name, element 1 the
		// payload, an empty string when the command needs none.
		string[] args = new string[2];
		args[0] = "MoreGame";
		args[1] = string.Empty;	
	
		if (activity == null) 
		{       
			init();
		}		
		
		// The check is on IsDebug rather than on activity because in debug mode activity is still
		// null after init.
		if(!GameData.IsDebug)
		{
			activity.Call("onEvent", args);
		}
		
	}
	
	//显示排行榜
	public void ShowLeaderBoard()
	{
		print("ShowLeaderBoard");
		
		string[] args = new string[2];
		args[0] = "ShowLeaderBoard";
		args[1] = string.Empty;
	
		if (activity == null) 
		{       
			init();
		}		
		
		if(!GameData.IsDebug)
		{

			activity.Call("onEvent", args);
		}
		
	}
	
	//提交自动分数
	public void SubmitScoreAuto(int index)
	{
		
		// Sends only when the local high score for this index is non-zero and beats the last
		// submitted value; e.g. local 1200 against submitted 900 records 1200 and sends it, while
		// a second call with 1200 sends nothing.
		int score = GameData.getHighScore(index);
		
		
		if(score != 0 && score > (int)GameData.SubmitHighScore[index])
		{
			// Both arrays are updated before the native call, so in debug mode they still change
			// even though nothing is sent.
			GameData.SubmitHighScore[index] =  score;
			GameData.CanSubmitToServer[index] = true;
			string[] args = new string[2];
			args[0] = "SubmitScoreAuto\0";
			args[1] = score.ToString();

			if (activity == null) 
			{       
				init();
			}		
			
			if(!GameData.IsDebug)
			{
				
				activity.Call("onEvent", args);
			}
			
		}
		
		
	}
	
	public void SaveStarData(string data)
	{
		string[] args = new string[2];
		args[0] = "SaveStarString";
		args[1] = data;

		if (activity == null) 
		{       
			init();
		}		
		
		if(!GameData.IsDebug)
		{

			activity.Call("onEvent", args);
		}		
		
	}
	
	public void SaveScoreData(string data)
	{
		string[] args = new string[2];
		args[0] = "SaveScoreString";
		args[1] = data;

		if (activity == null) 
		{       
			init();
		}		
		
		if(!GameData.IsDebug)
		{
			activity.Call("onEvent", args);
		}		
		
	}
	
	public void ReadLoaclData()
	{
		string[] args = new string[2];
		args[0] = "RequestGameData";
		args[1] = string.Empty;

		if (activity == null) 
		{       
			init();
		}		
		
		if(!GameData.IsDebug)
		{
			activity.Call("onEvent", args);
		}		
		
	}
	
	public void VerifyPackageId()
	{
		string[] args = new string[2];
		args[0] = "VerifyPackageId";
		args[1] = string.Empty;

		if (activity == null) 
		{       
			init();
		}		
		
		if(!GameData.IsDebug)
		{
		
			activity.Call("onEvent", args);
		}
	}
	
	//打开google play
	public void OpenGooglePlay(string url)
	{
		// Only debug mode prints the URL, and in that mode the native call below is skipped.
		if (GameData.IsDebug) {
			
			print("OpenGooglePlay==="+url);
				
		}
		string[] args = new string[2];
		args[0] = "OpenGooglePlay";
		args[1] = url;
	
		if (activity == null) 
		{       
			init();
		}		
		
		if(!GameData.IsDebug)
		{
			
			activity.Call("onEvent", args);
		}
		
	}
	
	//tost
	public void TostMessage(string msg)
	{
		
		string[] args = new string[2];
		args[0] = "TostMessage";
		args[1] = msg;
		
			if (activity == null) 
			{       
				init();
			}	
	
			if(!GameData.IsDebug)
			{
				activity.Call("onEvent", args);
			}
		
	}
	
//******************反馈界面*************** 
	public void ShowFeedBack()
	{
		
		string[] args = new string[2];
		args[0] = "FeedBack";
		args[1] = string.Empty;
		
			if (activity == null) 
			{       
				init();
			}	
		
			if(!GameData.IsDebug)
			{
				activity.Call("onEvent", args);
			}
		
	}
	
	//****************分享到facebook************ 
	
	public void ShowFaceBook()
	{
		
		string[] args = new string[2];
		args[0] = "FaceBook";
		args[1] = string.Empty;
		
			if (activity == null) 
			{       
				init();
			}	
			
			if(!GameData.IsDebug)
			{
				activity.Call("onEvent", args);
			}
		
	}
	
	//****************分享到Twitter************ 
	public void ShowTwitter()
	{
		
		string[] args = new string[2];
		args[0] =  "Twitter";
		args[1] = string.Empty;
		
			if (activity == null) 
			{       
				init();
			}	
			
			if(!GameData.IsDebug)
			{
				activity.Call("onEvent", args);
			}
		
	}
	
	//****************分享**************** 
	public void ShowShare()
	{
		
		string[] args = new string[2];
		args[0] = "Share";
		args[1] = string.Empty;
		
			if (activity == null) 
			{       
				init();
			}	
			
			if(!GameData.IsDebug)
			{
				activity.Call("onEvent", args);
			}
	}
	
	//********************显示插页******** 
	public void ShowInterstitial()
	{
		if (GameData.IsDebug) {
			print("ShowInterstitial");
					}
		string[] args = new string[2];
		args[0] = "Interstitial";
		args[1] = string.Empty;
		
			if (activity == null) 
			{       
				init();
			}	
			
		if(!GameData.IsDebug)
		{
			
			activity.Call("onEvent", args);
		}
	}
	
	//******************隐藏banner*************** 
	public void HideAd()
	{
		
		string[] args = new string[2];
		args[0] = "HideAds";
		args[1] = string.Empty;
		
			if (activity == null) 
			{       
				init();
			}	
	
		if(!GameData.IsDebug)
		{	
			
		activity.Call("onEvent", args);
		}
	}
	
	//******************显示banner*************** 
	public void ShowAd()
	{
		
		string[] args = new string[2];
		args[0] = "ShowAds";
		args[1] = string.Empty;
		
			if (activity == null) 
			{       
				init();
			}	
	
		if(!GameData.IsDebug)
		{	
			
		activity.Call("onEvent", args);
		}
	}
	
	//显示窗口 
	public void ShowWindows(string title, string content)
	{
		
		string[] args = new string[2];
		args[0] = "ShowWindows";
		args[1] = content;
		
			if (activity == null) 
			{       
				init();
			}	
		
			if(!GameData.IsDebug)
			{
				activity.Call("onEvent", args);
			}
			
	}
	
	//获得网络连接状态
	public void GetNetWorkState()
	{
		// This only sends the request; GameData.NetAvailable changes only when CallBackNetState is
		// invoked.
		string[] args = new string[2];
		args[0] = "GetNetWork";
		args[1] = string.Empty;
		
			if (activity == null) 
			{       
				init();
			}	
			
			if(!GameData.IsDebug)
			{
				activity.Call("onEvent", args);
			}
			
	}
	
	/// <summary>
	/// Receives a leaderboard score as text for a mode index; text that is not a number or not
	/// positive is ignored. Example: "1500" with a stored high score of 1200 raises both
	/// SubmitHighScore and HIGHSCORE to 1500 and sets GameConfig.GemChange.
	/// </summary>
	public void LeaderBoardScoreCallback(int index,string score)
	{
		
		int HighScore = 0;
		bool parsed = int.TryParse(score,out HighScore);
		
		if(parsed && HighScore > 0)
		{
			if(HighScore > (int)GameData.SubmitHighScore[index]) GameData.SubmitHighScore[index] = HighScore;
			if(HighScore > (int)GameData.HIGHSCORE[index]){
				GameConfig.GemChange = true;
				GameData.HIGHSCORE[index] = HighScore;
			}
			
			// Saving happens for any positive parsed value, even when neither array changed.
			GameData.saveHighSore (index, false);
		}
		
	}
	
	
	public void LoadStarDataCallBack(string StarStr)
	{
	}
	
	//读取服务器分数
	public void LoadScoreDataCallBack(string ScoreStr)
	{
		// Server data is loaded only when it unlocks more levels than LevelConfig.unlock_level;
		// data unlocking the same or fewer levels is ignored.
		if(GameData.GetUnlockLevel(ScoreStr) > LevelConfig.unlock_level)
			GameData.LoadGameData(GameData.levelMode_Index, "score", ScoreStr);
	}
	
	
	public void LoadVerifyInfo(string packinfo)
	{
		GameData.CheckPackageInfo(packinfo);
	}

	public void CallBackNetState(string State)
	{
		// Any value other than the exact string "0" counts as connected; a null State throws here.
		if(State.Equals("0")){
			 //Mono 为无网络
			GameData.NetAvailable = 0;
			

		}else{
			 //Mono 为有网络
			 GameData.NetAvailable = 1;
		}
		
		
	}
	
	
	public void BackUmengData(string Value)
	{
		// Only the exact value "1" sets earn_gem and persists it; any other value leaves both the
		// field and the stored pref unchanged.
		if(Value.Equals("1")){
			GameData.earn_gem = 1;
			PlayerPrefs.SetInt("earn_gem",GameData.earn_gem);
		}
	}
	
	
	public void BackUserNameData(string Value)
	{
		// Null or empty values are ignored, so a previously saved UserEmails value is kept.
		if(Value != null && Value != string.Empty){
			GameData.UserEmails = Value;
			GameData.SaveStringPrefs("UserEmails",Value);
		}
	}
}
