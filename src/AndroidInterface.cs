using UnityEngine;
//************************* 
//@ class: AndroidInterface
//@ function：与原生android的接口类
//*************************

public class AndroidInterface : PhoneInterface {
	
	private	AndroidJavaObject activity=null;
	
	void Start()
	{
		
		
		name="AndroidManager";
		if(!GameData.IsDebug)
		{
			init();		
		}

	}
	
	//初始化本地接口	
	public void init()
	{
		if (activity == null) {
			
			name="AndroidManager";

			if(!GameData.IsDebug)
			{
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
				
			}
		}		
	}
	
	//显示更多应用
	public void ShowMoreGame()
	{
		string[] object1 = new string[2];
		object1[0] = "MoreGame";
		object1[1] = string.Empty;	
	
		if (activity == null) 
		{       
			init();
		}		
		
		if(!GameData.IsDebug)
		{
			activity.Call("onEvent", object1);
		}
		
	}
	
	//显示排行榜
	public void ShowLeaderBoard()
	{
		print("ShowLeaderBoard");
		
		string[] object1 = new string[2];
		object1[0] = "ShowLeaderBoard";
		object1[1] = string.Empty;
	
		if (activity == null) 
		{       
			init();
		}		
		
		if(!GameData.IsDebug)
		{

			activity.Call("onEvent", object1);
		}
		
	}
	
	//提交自动分数
	public void SubmitScoreAuto(int index)
	{
		
		int score = GameData.getHighScore(index);
		
		
		if(score != 0 && score > (int)GameData.SubmitHighScore[index])
		{
			GameData.SubmitHighScore[index] =  score;
			GameData.CanSubmitToServer[index] = true;
			string[] object1 = new string[2];
			object1[0] = "SubmitScoreAuto\0";
			object1[1] = score.ToString();

			if (activity == null) 
			{       
				init();
			}		
			
			if(!GameData.IsDebug)
			{
				
				activity.Call("onEvent", object1);
			}
			
		}
		
		
	}
	
	public void SaveStarData(string data)
	{
		string[] object1 = new string[2];
		object1[0] = "SaveStarString";
		object1[1] = data;

		if (activity == null) 
		{       
			init();
		}		
		
		if(!GameData.IsDebug)
		{

			activity.Call("onEvent", object1);
		}		
		
	}
	
	public void SaveScoreData(string data)
	{
		string[] object1 = new string[2];
		object1[0] = "SaveScoreString";
		object1[1] = data;

		if (activity == null) 
		{       
			init();
		}		
		
		if(!GameData.IsDebug)
		{
			activity.Call("onEvent", object1);
		}		
		
	}
	
	public void ReadLoaclData()
	{
		string[] object1 = new string[2];
		object1[0] = "RequestGameData";
		object1[1] = string.Empty;

		if (activity == null) 
		{       
			init();
		}		
		
		if(!GameData.IsDebug)
		{
			activity.Call("onEvent", object1);
		}		
		
	}
	
	public void VerifyPackageId()
	{
		string[] object1 = new string[2];
		object1[0] = "VerifyPackageId";
		object1[1] = string.Empty;

		if (activity == null) 
		{       
			init();
		}		
		
		if(!GameData.IsDebug)
		{
		
			activity.Call("onEvent", object1);
		}
	}
	
	//打开google play
	public void OpenGooglePlay(string url)
	{
		if (GameData.IsDebug) {
			
			print("OpenGooglePlay==="+url);
				
		}
		string[] object1 = new string[2];
		object1[0] = "OpenGooglePlay";
		object1[1] = url;
	
		if (activity == null) 
		{       
			init();
		}		
		
		if(!GameData.IsDebug)
		{
			
			activity.Call("onEvent", object1);
		}
		
	}
	
	//tost
	public void TostMessage(string msg)
	{
		
		string[] object1 = new string[2];
		object1[0] = "TostMessage";
		object1[1] = msg;
		
			if (activity == null) 
			{       
				init();
			}	
	
			if(!GameData.IsDebug)
			{
				activity.Call("onEvent", object1);
			}
		
	}
	
//******************反馈界面*************** 
	public void ShowFeedBack()
	{
		
		string[] object1 = new string[2];
		object1[0] = "FeedBack";
		object1[1] = string.Empty;
		
			if (activity == null) 
			{       
				init();
			}	
		
			if(!GameData.IsDebug)
			{
				activity.Call("onEvent", object1);
			}
		
	}
	
	//****************分享到facebook************ 
	
	public void ShowFaceBook()
	{
		
		string[] object1 = new string[2];
		object1[0] = "FaceBook";
		object1[1] = string.Empty;
		
			if (activity == null) 
			{       
				init();
			}	
			
			if(!GameData.IsDebug)
			{
				activity.Call("onEvent", object1);
			}
		
	}
	
	//****************分享到Twitter************ 
	public void ShowTwitter()
	{
		
		string[] object1 = new string[2];
		object1[0] =  "Twitter";
		object1[1] = string.Empty;
		
			if (activity == null) 
			{       
				init();
			}	
			
			if(!GameData.IsDebug)
			{
				activity.Call("onEvent", object1);
			}
		
	}
	
	//****************分享**************** 
	public void ShowShare()
	{
		
		string[] object1 = new string[2];
		object1[0] = "Share";
		object1[1] = string.Empty;
		
			if (activity == null) 
			{       
				init();
			}	
			
			if(!GameData.IsDebug)
			{
				activity.Call("onEvent", object1);
			}
	}
	
	//********************显示插页******** 
	public void ShowInterstitial()
	{
		if (GameData.IsDebug) {
			print("ShowInterstitial");
					}
		string[] object1 = new string[2];
		object1[0] = "Interstitial";
		object1[1] = string.Empty;
		
			if (activity == null) 
			{       
				init();
			}	
			
		if(!GameData.IsDebug)
		{
			
			activity.Call("onEvent", object1);
		}
	}
	
	//******************隐藏banner*************** 
	public void HideAd()
	{
		
		string[] object1 = new string[2];
		object1[0] = "HideAds";
		object1[1] = string.Empty;
		
			if (activity == null) 
			{       
				init();
			}	
	
		if(!GameData.IsDebug)
		{	
			
		activity.Call("onEvent", object1);
		}
	}
	
	//******************显示banner*************** 
	public void ShowAd()
	{
		
		string[] object1 = new string[2];
		object1[0] = "ShowAds";
		object1[1] = string.Empty;
		
			if (activity == null) 
			{       
				init();
			}	
	
		if(!GameData.IsDebug)
		{	
			
		activity.Call("onEvent", object1);
		}
	}
	
	//显示窗口 
	public void ShowWindows(string title, string content)
	{
		
		string[] object1 = new string[2];
		object1[0] = "ShowWindows";
		object1[1] = content;
		
			if (activity == null) 
			{       
				init();
			}	
		
			if(!GameData.IsDebug)
			{
				activity.Call("onEvent", object1);
			}
			
	}
	
	//获得网络连接状态
	public void GetNetWorkState()
	{
		string[] object1 = new string[2];
		object1[0] = "GetNetWork";
		object1[1] = string.Empty;
		
			if (activity == null) 
			{       
				init();
			}	
			
			if(!GameData.IsDebug)
			{
				activity.Call("onEvent", object1);
			}
			
	}
	
	public void LeaderBoardScoreCallback(int index,string score)
	{
		
		int HighScore = 0;
		bool bl = int.TryParse(score,out HighScore);
		
		if(bl && HighScore > 0)
		{
			if(HighScore > (int)GameData.SubmitHighScore[index]) GameData.SubmitHighScore[index] = HighScore;
			if(HighScore > (int)GameData.HIGHSCORE[index]){
				GameConfig.GemChange = true;
				GameData.HIGHSCORE[index] = HighScore;
			}
			
			GameData.saveHighSore (index, false);
		}
		
	}
	
	
	public void LoadStarDataCallBack(string StarStr)
	{
	}
	
	//读取服务器分数
	public void LoadScoreDataCallBack(string ScoreStr)
	{
		if(GameData.GetUnlockLevel(ScoreStr) > LevelConfig.unlock_level)
			GameData.LoadGameData(GameData.levelMode_Index, "score", ScoreStr);
	}
	
	
	public void LoadVerifyInfo(string packinfo)
	{
		GameData.CheckPackageInfo(packinfo);
	}

	public void CallBackNetState(string State)
	{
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
		if(Value.Equals("1")){
			GameData.earn_gem = 1;
			PlayerPrefs.SetInt("earn_gem",GameData.earn_gem);
		}
	}
	
	
	public void BackUserNameData(string Value)
	{
		if(Value != null && Value != string.Empty){
			GameData.UserEmails = Value;
			GameData.SaveStringPrefs("UserEmails",Value);
		}
	}
}
