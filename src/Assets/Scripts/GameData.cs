/*
 * Holds the game's global state in static fields and wraps saving and platform calls. InitAry
 * sizes the score lists from LeaderNum and reads the screen size. InitGameData then loads settings
 * from PlayerPrefs, counts the launch, rolls the sign-in reward and decides whether the game is
 * verified. High scores live both in HIGHSCORE and in PlayerPrefs under HIGHSCORES_ plus the
 * index, and getHighScore reconciles the two by keeping the larger. The remaining methods dispatch
 * to the Android or iPhone interface according to Platform and expect GameInterface to have been
 * created.
 */
using UnityEngine;
using System.Collections;

public class GameData : MonoBehaviour {
	public static bool music = true;
	public static bool sound = true;
	
	public static float Step = 10f;
	public static int LeaderNum = 1;
	
	//1代表苹果平台, 2代表安卓平台
	public static int Platform = 2;
	public static PhoneInterface GameInterface;
	public static bool ShowMainAd = true;

	public static int levelMode_Index;
	public static int scoreMode_Index;
	
	/// <summary>
	/// Each of the three lists below has LeaderNum entries, indexed by score mode.
	/// </summary>
	public static ArrayList HIGHSCORE;
	public static ArrayList SubmitHighScore;
	/// <summary>
	/// Per-mode flags that GameControl reads to decide whether to save to the server.
	/// </summary>
	public static ArrayList CanSubmitToServer;
	public static ArrayList leaderboardID;
	public static ArrayList HighscoreType;
	
	//游戏评分
	public static string more_url = "https://itunes.apple.com/us/artist/sample-dev/id000000000";
	public static string develop_Name = "sample-dev";
	public static string FaceBookUrl = "http://www.facebook.com/studio.example";
	public static string FeedBackUrl = "http://studio.example/index.php?c=contactus&a=index";
	public static string ServerHost = "http://203.0.113.10/";
	public static string Phone_UUID = string.Empty;
	public static string PhoneRatio = string.Empty;


	/// <summary>
	/// Set by GameControl.Start so the interface and saved data are loaded only once.
	/// </summary>
	public static bool Init ;
	public static bool canRequest = true;
	/// <summary>
	/// True when the game may be played; set by CheckAndroidPackId and CheckPackageInfo.
	/// </summary>
	public static bool VerifyGame ;
	
	public static ArrayList levelStarAry;
	public static ArrayList levelScoreAry;
	
	//游戏提示等级
	public static ArrayList HintArr;
	
	public static int update_time_cha = 1;
	public static int ScreenWidth ;
	public static int ScreeHeight ;
	public static bool IsDebug ;
	public static bool AdaptionMain ;
	
	public static int appId = 25;
	
	//推荐相关
	public static string tujian_icon = string.Empty;
	public static int tuijian_Rate;
	public static string tujian_appId = string.Empty;
	
	//服务器获得配置信息
	public static bool needUpdateOnline = true;
	public static int update_time;
	public static bool updateData;
	public static int updateVersion;
	public static float GameVersion = 1.01f;
	public static int InAdShow;
	public static int IAd_Show;
	public static string IAd_Unit = string.Empty;
	public static string Phone_Name = string.Empty;
	public static string UserEmails = string.Empty;
	public static int showhelp;
	public static int logTime;
	public static int Rated;
	public static int NetAvailable;
	public static string RateAppId = string.Empty;
	public static string IAd_InterId = string.Empty;
	/// <summary>
	/// Out of 10: an iPhone interstitial shows when a roll of 0 to 9 is below it, so 5 shows it
	/// half the time.
	/// </summary>
	public static int InterAd_rate = 5;
	public static int activate_bool;
	public static int local_config_version;
	public static int web_config_version = 1;
	
	public static string flowtujian_icon = string.Empty;
	public static string flowtui_appleId = string.Empty;
	public static int earn_gem;
	
	//签到
	public static bool check_sign = true;
	public static bool LogSign = true;
	/// <summary>
	/// Seconds between sign-ins, compared with differences of GetTimes; 40000 seconds is about 11
	/// hours.
	/// </summary>
	public static int DayTimes = 40000;
	public static int EarnTimes = 20000;
	
	//url相关
	public static string TxtServiceHost = "http://images.example/";
	public static string ImageServiceHost = "http://images.example/";
	public static string image_Path = "images/icon/";
	public static string ConfigFilePath = "GameConfig/CandyZuma/";
	public static string ImagesFilePath = "GameImages/CandyZuma/";
	public static string packId = string.Empty;
	
	
	public GameData () {}
	
	/// <summary>
	/// Must run before any score method, because it creates the lists they index.
	/// </summary>
	public static void InitAry () {
		ScreenWidth = Screen.width;
		ScreeHeight = Screen.height;
		// Built from the raw size, before the fallback below.
		PhoneRatio = Screen.width + "x" + Screen.height;
		
		// A zero width or height falls back to 800 by 480.
		if(ScreenWidth == 0 || ScreeHeight == 0) {
			ScreenWidth = 800;
			ScreeHeight = 480;
		}
		
		// In debug, every saved preference is erased on each start.
		if(IsDebug) {
			PlayerPrefs.DeleteAll();
		}
		
		if(IsDebug) {
			NetAvailable = 1;
		}
		
		HighscoreType = new ArrayList ();
		HighscoreType.Add(1);
		
		HIGHSCORE = new ArrayList ();
		SubmitHighScore = new ArrayList ();
		CanSubmitToServer = new ArrayList ();
		// With LeaderNum 1, each list holds one entry: high score 0, submitted 0, not submittable.
		for(int i = 0; i < LeaderNum; i++) {
			HIGHSCORE.Add(0);
			SubmitHighScore.Add(0);
			CanSubmitToServer.Add(false);
		}
		
		leaderboardID = new ArrayList ();
		leaderboardID.Add("com.welroTec.SpiderMan.leader");
		packId = "com.gameCenter.SpideMan";
	}
	
	/// <summary>
	/// Loads saved settings. ReadIntPrefs and ReadStringPrefs treat 0, negative and empty values as
	/// unset, so those come back as the default given here.
	/// </summary>
	public static void InitGameData() {
		ServerHost = ReadStringPrefs("ServerHost","http://203.0.113.10/");
		
		local_config_version = ReadIntPrefs("local_config_version",0);
		web_config_version = ReadIntPrefs("web_config_version",1);
		activate_bool = ReadIntPrefs("activate",0);
		
		// Random.Range with ints excludes the top, giving 0 to 9; 0 to 4 gives 2 gems and 5 to 9
		// gives 3, each half the time.
		int earnRate = Random.Range(0,10);
		if(earnRate < 5) {
			GameConfig.SignInGemNum = 2;
		} else {
			GameConfig.SignInGemNum = 3;
		}
		
		earn_gem = ReadIntPrefs("earn_gem",0);
		
		if(IsDebug) {
			earn_gem = 1;
		}
		
		InterAd_rate = ReadIntPrefs("InterAd_rate",5);
		
		showhelp = ReadIntPrefs("showhelp", 0);
		
		logTime = ReadIntPrefs("logTime",0);
		// Counts launches; CheckAndroidPackId below depends on this being incremented first, so
		// the first launch reads 1.
		logTime++;
		PlayerPrefs.SetInt("logTime",logTime);

		GameConfig.GemsNum = ReadIntPrefs("GemNum", 0);
		// A name or email already set in memory is kept instead of the saved one.
		if(Phone_Name == string.Empty) {
			Phone_Name = ReadStringPrefs("PhoneName",string.Empty);
		}
		if(UserEmails == string.Empty) {
			UserEmails = ReadStringPrefs("UserEmails",string.Empty);
		}
		
		updateVersion = ReadIntPrefs("updateVersion",0);
		update_time_cha = ReadIntPrefs("updateTimeCha",1);
		Rated = ReadIntPrefs("Rated",0);
		
		InAdShow = ReadIntPrefs("InAdShow",0);
		IAd_Show = ReadIntPrefs("IAdShow",0);
		IAd_Unit = ReadStringPrefs("IAdUnit",string.Empty);

		RateAppId = ReadStringPrefs("RateAppId",string.Empty);

		tujian_icon = ReadStringPrefs("tujian_icon",string.Empty);
		tujian_appId = ReadStringPrefs("tujian_appId",string.Empty);
		
		flowtujian_icon = ReadStringPrefs("flowtujian_icon",string.Empty);
		flowtui_appleId = ReadStringPrefs("flowtui_appleId",string.Empty);
		tuijian_Rate = ReadIntPrefs("tuijian_Rate",0);
		
		// Calls into GameInterface, so GameControl creates the interface before calling
		// InitGameData.
		CheckAndroidPackId();

		if(check_sign) {
			CheckSignIn();
		}
	}
	
	
	/// <summary>
	/// Until activated (activate_bool 0), asks the platform for game data and turns off the online
	/// config update, which GameControl checks right after this call. The network state is
	/// requested either way.
	/// </summary>
	public static void RequestUnityData() {
		if(activate_bool == 0) {
			//发送激活
			if(Platform == GameConfig.ANDROID && GameInterface != null) {
				(GameInterface as AndroidInterface).RequestGameData();
			} else if(Platform == GameConfig.IPHONE && GameInterface != null) {
				(GameInterface as IphoneInterface).RequestGameData();
			}
			needUpdateOnline = false;
		}
		
		if(Platform == GameConfig.ANDROID && GameInterface != null) {
			(GameInterface as AndroidInterface).GetNetWorkState();
		} else if(Platform == GameConfig.IPHONE && GameInterface != null) {
			(GameInterface as IphoneInterface).GetNetWorkState();
		}
		
	}
	
	public static void CheckSignIn() 
	{
		// A missing stamp reads as 0, so the first check passes. Example: stored 100000 and now
		// 140000 differ by 40000, which reaches DayTimes, so the stamp becomes 140000 and LogSign
		// becomes false.
		int times = PlayerPrefs.GetInt("LastTimes");
		
		if(times <= 0) {
			times = 0;
		}
		
		int Newtimes = publicMethods.GetTimes();
		
		if(Newtimes - times >= DayTimes) {
			PlayerPrefs.SetInt("LastTimes",Newtimes);
			LogSign = false;
		}
		
	}
	/// <summary>
	/// On Android, a stored flag of 1 verifies the game; otherwise a package check is requested and
	/// play is allowed anyway for launches 1 to 4. Debug builds and other platforms are always
	/// verified.
	/// </summary>
	public static void CheckAndroidPackId() {
		if(Platform == GameConfig.ANDROID ) {
			int verif = ReadIntPrefs("VerifyGame",0);
			if(verif == 1) {
				VerifyGame = true;
			} else {
				if(GameInterface != null) {
					(GameInterface as AndroidInterface).VerifyPackageId();
				}
				if (logTime < 5) {
					VerifyGame = true;
				}
			}
			
			if(IsDebug) {
				VerifyGame = true;
			}
		} else {
			VerifyGame = true;
		}
	}
	
	/// <summary>
	/// Zero and negative values count as unset: with default 5, a saved 0 returns 5.
	/// PlayerPrefs.GetInt returns 0 for a missing key, so missing keys behave the same.
	/// </summary>
	public static int ReadIntPrefs(string key , int defaultValue) {
		int sound = PlayerPrefs.GetInt(key);
	
		if(sound <= 0) {
			return defaultValue;
		} else {
			return sound;
		}
	}
	
	public static void SaveIntPrefs(string Key , int Value) {
		PlayerPrefs.SetInt(Key ,Value);
	}
	
	/// <summary>
	/// A null or empty string returns the default.
	/// </summary>
	public static string ReadStringPrefs(string key, string defaultValue) {
		string Value = PlayerPrefs.GetString(key);
		
		if(Value == null || (Value != null && Value.Equals (string.Empty))) {
			return defaultValue;
		} else {
			return Value;
		}
	}
	
	public static void SaveStringPrefs(string Key, string Value) {
		PlayerPrefs.SetString (Key, Value);
	}
	
	/// <summary>
	/// GemChange is sticky: once true it stays true, even if later calls pass false, until
	/// SaveDataToServer clears it. The gem count is written on every call.
	/// </summary>
	public static void SaveGemNum(bool change) {
		if(!GameConfig.GemChange) {
			GameConfig.GemChange = change;
		}
		
		PlayerPrefs.SetInt("GemNum",GameConfig.GemsNum);
	}
	
	public static void SaveLevelStar(int lev,int strNum) {
	}
	
	public static void saveLevelScore(int lev, int sco) {
	}
	
	public static void LoadGameData(int index ,string Type,string Data) {
	}
	
	/// <summary>
	/// Marks the game verified and stores the flag, so later launches pass CheckAndroidPackId
	/// without another check.
	/// </summary>
	public static void CheckPackageInfo(string package) {
		if(package.Equals(packId)) {
			VerifyGame = true;
			PlayerPrefs.SetInt("VerifyGame",1);
		}
	}
	
	public static void SaveLeveStarAndScore(int lev, int strNum, int sco) {
	}
	
	//保存数据到服务器
	public static void SaveDataToServer() {

			// Both flags are cleared before sending, so the next quit or focus loss sends again
			// only after something changes.
			CanSubmitToServer[scoreMode_Index] = false;
			GameConfig.GemChange = false;
			GameInterface.SaveLeveStarAndScore(getHighScore(scoreMode_Index), "1","1");

	}
	
	//获得某一关的分数
	public static int getScoreOflevel(int lev) {
		// Levels are 1-based, so level 1 reads entry 0; the list must be filled before this is
		// called.
		int score = (int)levelScoreAry[lev - 1];
		return score;
	}

	//获得某一等级的星数
	public static int getStarOfLevel(int lev) {
		int star = (int)levelStarAry[lev-1];
		return star;
	}
	
	//保存最高分
	public static void saveHighSore(int index, bool submit = true) {
		// Writes the current best from getHighScore, then submits it when asked and the interface
		// exists.
		PlayerPrefs.SetInt("HIGHSCORES_" + index, getHighScore(index));

		if(submit && GameInterface != null) {
			if(Platform == GameConfig.ANDROID) {
				(GameInterface as AndroidInterface).SubmitScoreAuto(index);
			} else if (Platform == GameConfig.IPHONE) {
				(GameInterface as IphoneInterface).SubmitScoreAuto(index);
			}
		}
	}
	
	/// <summary>
	/// Only raises the record: with a best of 120, a score of 150 is stored and 90 is ignored.
	/// Submission happens either way.
	/// </summary>
	public static void saveHighSore(int index, int tempHigh , bool submit = true) {
		if(tempHigh > getHighScore(index)) {
			HIGHSCORE[index] = tempHigh;
			PlayerPrefs.SetInt("HIGHSCORES_" + index, tempHigh);
		}
		
		if(submit && GameInterface != null) {
			if (Platform == GameConfig.IPHONE) {
				(GameInterface as IphoneInterface).SubmitScoreAuto(index);
			} else {
				(GameInterface as AndroidInterface).SubmitScoreAuto(index);
			}
		}
	}
	
	/// <summary>
	/// Returns the larger of the in-memory and saved scores, raising memory when the saved one is
	/// higher; type 0 ignores the saved value. Example: memory 120 and saved 150 returns 150 and
	/// sets memory to 150.
	/// </summary>
	public static int getHighScore(int index) {
		int TempHighscore = 0;
		
		if((int)HighscoreType[index] == 0) {
			
		} else {
			TempHighscore = PlayerPrefs.GetInt ("HIGHSCORES_" + index);
		}
		
		if(TempHighscore > (int)HIGHSCORE[index]) {
			HIGHSCORE[index] = TempHighscore;
			PlayerPrefs.SetInt("HIGHSCORES_" + index, TempHighscore);
		}
		
		return (int)HIGHSCORE[index];
	}
	
	
	//显示排行榜
	public static void ShowLeaderBoard() {
		if(Platform == GameConfig.ANDROID) {
			(GameInterface as AndroidInterface).ShowLeaderBoard();
		} else if (Platform == GameConfig.IPHONE) {
			(GameInterface as IphoneInterface).ShowLeaderBoard();
		}
	}
	//显示更多游戏
	public static void ShowMoreGame() {
	
		if(Platform == GameConfig.ANDROID) {
			(GameInterface as AndroidInterface).ShowMoreGame();
		} else if (Platform == GameConfig.IPHONE) {
			(GameInterface as IphoneInterface).ShowMoreGame();
		}
	}
	
	public static void HideAd() {
		if(IsDebug) {
			print("HideAd");
		}
		if (Platform == GameConfig.ANDROID) {
			(GameInterface as AndroidInterface).HideAd();
		} else if (Platform == GameConfig.IPHONE) {
			(GameInterface as IphoneInterface).HideAd();
		}
	}
	
	public static void ShowAd() {
		if(IsDebug) {
			print("ShowAd");
		}
		if (Platform == GameConfig.ANDROID) {
			(GameInterface as AndroidInterface).ShowAd();
		} else if (Platform == GameConfig.IPHONE) {
			(GameInterface as IphoneInterface).ShowAd();
		}
	}
	
	public static void ShowInterstitial() {
		if(IsDebug) {
			print("ShowInterstitial");
		}
		if(Platform == GameConfig.ANDROID) {
			(GameInterface as AndroidInterface).ShowInterstitial();
		} else if (Platform == GameConfig.IPHONE && Random.Range(0,10) < InterAd_rate) {
			(GameInterface as IphoneInterface).ShowInterstitial();
		}
	}
	
	public static void TostMessage(string Msg) {
		
		if(Platform == GameConfig.ANDROID) {
			(GameInterface as AndroidInterface).TostMessage(Msg);
		} else if (Platform == GameConfig.IPHONE) {
			(GameInterface as IphoneInterface).TostMessage(Msg);
		}
	}
	
	public static void ShowWindows(string title,string content) {
		if(Platform == GameConfig.ANDROID) {
			(GameInterface as AndroidInterface).ShowWindows(title,content);
		} else if (Platform == GameConfig.IPHONE) {
			(GameInterface as IphoneInterface).ShowWindows(title,content);
		}
	}
	
	/// <summary>
	/// Returns 2 more than the index of the last positive entry, so 0|3|0 gives 3 and 5|0 gives 2.
	/// All-zero, empty or null data gives -1, and a non-numeric entry makes int.Parse throw.
	/// </summary>
	public static int GetUnlockLevel(string Data) {
		if(Data != null && !Data.Equals(string.Empty)) {
			int unlock_level = -1;
			string[] ArrayData = Data.Split(new char[]{'|'});
			for(int i = 0; i < ArrayData.Length; i ++) {
				if(int.Parse(ArrayData[i]) > 0) {
					unlock_level = i + 2;
				}
			}
			return unlock_level;
		}
		return -1;
	}
}
