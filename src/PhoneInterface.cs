/*
 * Posts forms to the game server and applies the JSON replies to GameData and saved prefs; the
 * public Show, Submit and Save methods have empty bodies. Each of UpdateOnlineConfig,
 * RequestGameData and SaveLeveStarAndScore starts a coroutine. That coroutine posts appId, phone
 * type and request fields to ServerHost on port "7538", parses the reply with LitJson and passes
 * named fields to SaveKeyValue. GET_UPDATE reports through "Event_UpdateComplete", and it and GET
 * set GameData.NetAvailable, which the PageInterface popup checks read.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

using LitJson;

public class PhoneInterface : EventDispatcher
{
	[HideInInspector]
	public GameControl Control;
	
	public void init ()
	{
		
	}
	
	public void ShowMoreGame()
	{
	}
	
	public void ShowLeaderBoard()
	{
	}
	
	
	public void SubmitScoreAuto()
	{
	}
	
	
	
	public void SubmitInfiniteScoreAuto()
	{
	}
	
	
	public void SubmitHighScore()
	{	
	}
	
	public void TostMessage(string msg)
	{
	}
	
	private static Dictionary<string,int> keyMap;
	
	
	
	
	
	public void ShowFeedBack()
	{
	}
	
	public void ShowFaceBook()
	{
	}
	
	public void ShowTwitter()
	{
	}
	
	public void ShowShare()
	{
	}
	
	public void ShowInterstitial()
	{
		
	}
	
	public void HideAd()
	{
	}
	
	
	public void ShowAd()
	{
	}
	
	
	
	public void SaveScoreData(string data)
	{
	}
	
	public void SaveStarData(string data)
	{
	}
	
	public void LeaderBoardScoreCallback(string score)
	{
	}
	
	
	public  void VerifyPackageId()
	{

	}
	
	public void ShowWindows(string title,string content)
	{
		
	}
	
	/// <summary>
	/// Applies one server field by key to GameData and its saved pref. Only the "iosid",
	/// "CongfigVersion" and "activate" branches read JsonStr, as a text check that the field
	/// exists, so other keys may pass null. Some keys read a field with another name:
	/// "updateVersion" reads "updateVer", "IAdShow" reads "IAd_Show" and "IAdUnit" reads
	/// "IAd_Unit". Unknown keys do nothing.
	/// </summary>
	public void SaveKeyValue(string key,string JsonStr,JsonData data)
	{
		if(key=="iosid"){
			if(JsonStr.Contains("iosid")){
				string appId=(string)data["iosid"];
				if(GameData.RateAppId!=appId){
					GameData.RateAppId=appId;
					GameData.SaveStringPrefs("RateAppId",GameData.RateAppId);
				}
			}
		}else if(key=="CongfigVersion"){
			if(JsonStr.Contains("CongfigVersion")){
				int CongfigVersion=(int)data["CongfigVersion"];
				// The config version only rises: stored 3 and server 5 saves 5, while a server
				// value of 2 or 0 is ignored.
				if(CongfigVersion>0 && CongfigVersion > GameData.web_config_version)
				{
					GameData.web_config_version=CongfigVersion;
					GameData.SaveIntPrefs("web_config_version",GameData.web_config_version);
					
				}
			}
		}else if(key=="score"){
			
			string strScore = (string)data["score"];
			int DistanceValue=0;
			
			// TryParse leaves DistanceValue at 0 when the text is not a number, so the block below
			// is skipped.
			if(!int.TryParse(strScore,out DistanceValue))
			{
				
            }
			
			if(DistanceValue>0)
			{
				// The server score replaces the submitted and local high scores of the current
				// level mode only when it is larger; the score is then saved.
				if(DistanceValue>(int)GameData.SubmitHighScore[GameData.levelMode_Index]){
					GameData.SubmitHighScore[GameData.levelMode_Index] = DistanceValue;
				}
				
				if(DistanceValue>GameData.getHighScore(GameData.levelMode_Index))
				{
					GameData.HIGHSCORE[GameData.levelMode_Index]=DistanceValue;
				}
				GameData.saveHighSore(GameData.levelMode_Index,false);
			}
			
		}else if(key=="LevelScoreString"){	
			// Server level data is loaded only if it unlocks more levels than the local
			// LevelConfig.unlock_level.
			if(GameData.GetUnlockLevel((string)data["LevelScoreString"])>LevelConfig.unlock_level)
			{
				GameData.LoadGameData(GameData.levelMode_Index,"score",(string)data["LevelScoreString"]);
			}
			
		}else if(key=="LevelStarString"){
			
			
			if(GameData.GetUnlockLevel((string)data["LevelStarString"])>LevelConfig.unlock_level)
			{
				GameData.LoadGameData(GameData.levelMode_Index,"star",(string)data["LevelStarString"]);
			}
			
			
		}else if(key=="activate"){ //服务器发来激活奖励  每台设备只能获取1次
			
			// Gems are added only while activate_bool is 0. The flag is set to 1 even when the
			// reply has no Gems field, so such a reply also uses up the grant.
			if(GameData.activate_bool==0 && JsonStr.Contains("Gems"))
			{
				int num=(int)data["Gems"];
				
				GameConfig.GemsNum += num;
				
				GameData.SaveGemNum(false);
			}
			
			
			
			GameData.activate_bool = 1;
			
			GameData.SaveIntPrefs("activate",1);
			
			
		}else if(key=="updateVersion"){
			
			GameData.updateVersion = (int)data["updateVer"];
			GameData.SaveIntPrefs("updateVersion",GameData.updateVersion);
			
		}else if(key=="Submit_Cha"){
			
			int num=(int)data["Submit_Cha"];
			if(num > 0)
			{
				GameData.update_time_cha = num;
				GameData.SaveIntPrefs("updateTimeCha",GameData.update_time_cha);
			}
			
			
		}else if(key=="InAdShow"){
			
			int num=(int)data["InAdShow"];
			if(num!=GameData.InAdShow)
			{
				GameData.InAdShow=num;
				GameData.SaveIntPrefs("InAdShow",GameData.InAdShow);
			}
			
		}else if(key=="TuiRate"){
			
			int num=(int)data["TuiRate"];
			
			if(GameData.tuijian_Rate != num)
			{
				GameData.tuijian_Rate = num;
				GameData.SaveIntPrefs("tuijian_Rate",GameData.tuijian_Rate);
			}
			
		}else if(key=="TuiIcon"){
			
			
			string str = (string)data["TuiIcon"];
			if(GameData.tujian_icon != str)
			{
				GameData.tujian_icon=(string)data["TuiIcon"];
				GameData.SaveStringPrefs("tujian_icon",GameData.tujian_icon);
				
			}
			
		}else if(key=="TuiAppId"){
			
			string str = (string)data["TuiAppId"];
			if(GameData.tujian_appId != str)
			{
				// When the recommended app changes, the old id's viewed flag and the popup
				// cooldown baseline are reset to 0 before the new id is stored.
				GameData.SaveIntPrefs(GameData.tujian_appId+"_tui",0);
				GameData.SaveIntPrefs("LastPopTuiTimes",0);
				GameData.tujian_appId = str;
				GameData.SaveStringPrefs("tujian_appId",GameData.tujian_appId);
				
			}

		}else if(key=="IAdShow"){
			int num= (int)data["IAd_Show"];
			if(num!=GameData.IAd_Show)
			{
				GameData.IAd_Show = num;
				GameData.SaveIntPrefs("IAdShow",GameData.IAd_Show);
			}
		}else if(key=="IAdUnit"){
			if(data["IAd_Unit"]!=null)
			{
				
				string id = (string)data["IAd_Unit"];
				
				// Null, empty or unchanged unit ids leave the stored one as it is.
				if(id !=null &&  !id.Equals(string.Empty) && !id.Equals(GameData.IAd_Unit))
				{
					GameData.IAd_Unit = id;
					GameData.SaveStringPrefs("IAdUnit",GameData.IAd_Unit);
				}
			}
		}else if(key=="FlowTuiIcon"){			
			string str = (string)data["FlowTuiIcon"];
			if(GameData.flowtujian_icon != str)
			{
				GameData.flowtujian_icon=(string)data["FlowTuiIcon"];
				GameData.SaveStringPrefs("flowtujian_icon",GameData.flowtujian_icon);
				
			}
		}else if(key=="FlowTuiAppleId"){
			string str = (string)data["FlowTuiAppleId"];
			if(GameData.flowtui_appleId != str)
			{
				// Same swap for the floating icon app: the old id's "_flowtui" flag is reset, and
				// the new id is written straight to PlayerPrefs.
				GameData.SaveIntPrefs(GameData.flowtui_appleId+"_flowtui",0);
				GameData.flowtui_appleId = str;
				PlayerPrefs.SetString("flowtui_appleId",GameData.flowtui_appleId);
				
			}
		}
		
	}
	
	
	public void UpdateOnlineConfig()
	{
		
		// Returns at once; results arrive later through SaveKeyValue and "Event_UpdateComplete".
		StartCoroutine(GET_UPDATE());
	}
	
	
	IEnumerator GET_UPDATE ()
	{
		string host=adaptationHost(GameData.ServerHost,"7538");
		
		WWWForm form = new WWWForm();
		form.AddField("synctype", "branddata");
		form.AddField("appId", GameData.appId);
		if(GameData.Platform==GameConfig.IPHONE)
		{
			form.AddField("phoneType", "iphone");
		}else{
			form.AddField("phoneType", "android");
		}
		// Debug builds send version 0 instead of the saved updateVersion.
		if(GameData.IsDebug){
			form.AddField("ver",0);
		}else{
			form.AddField("ver",GameData.updateVersion);
		}
		
		
		WWW getData = new WWW (host ,form);

		yield return getData;
		
		
		// On a transport error or an empty body only debug builds dispatch the event; both cases
		// mark the network unavailable.
		if (getData.error != null) {
			
			if(GameData.IsDebug)
			{
				UnityEngine.MonoBehaviour.print ("error :" + getData.error);
				
				UpdateEvent temp_data=new UpdateEvent("error", 1);
				dispatch("Event_UpdateComplete", temp_data);
									
			}
			
			
			GameData.NetAvailable=0;
			
		} else {
			if(getData.text==string.Empty){
				
				if(GameData.IsDebug)
				{
					UpdateEvent temp_data=new UpdateEvent("error", 1);
					dispatch("Event_UpdateComplete", temp_data);
					
				}
				
				GameData.NetAvailable=0;
				
				
				yield break;
			}
			
			if(GameData.IsDebug)
			{
				UnityEngine.MonoBehaviour.print (getData.text);
			}
			
			GameData.NetAvailable=1;

			string JsonStr=getData.text;
			JsonData data = JsonMapper.ToObject(JsonStr);
			string state=(string)data["state"];
			
			
			// The config version is applied before the state check, whatever the state.
			SaveKeyValue("CongfigVersion",JsonStr,data);
		
			if (state.Equals("success")) {
				
				int type=(int)data["type"];
				// Only type 1 replies apply the config fields below, but a success event is
				// dispatched for any type.
				if(type==1){
					
					
					
					
					
					SaveKeyValue("iosid",JsonStr,data);
					
					//获取服务器活动版本
					SaveKeyValue("updateVersion",null,data);
					
					SaveKeyValue("Submit_Cha",null,data);
					
					
					SaveKeyValue("InAdShow",null,data);
					
					//弹出推荐游戏几率 10
					SaveKeyValue("TuiRate",null,data);
					
					//推荐游戏图标
					SaveKeyValue("TuiIcon",null,data);
					
					//推荐游戏ID
					SaveKeyValue("TuiAppId",null,data);
					
					//是否开启得利插屏
					SaveKeyValue("IAdShow",null,data);
					
					//得利插屏ID
					SaveKeyValue("IAdUnit",null,data);
					
					//右下角浮动图标地址
					SaveKeyValue("FlowTuiIcon",null,data);
					
					//右下角浮动图标AppleId
					SaveKeyValue("FlowTuiAppleId",null,data);
					
					
				}
				
				UpdateEvent temp_data=new UpdateEvent("success", 1);
				dispatch("Event_UpdateComplete", temp_data);
				
				
				
			} else if (state.Equals("error")) {
				// Error replies forward the server's error_type; states other than success and
				// error dispatch nothing.
				int error_type=(int)data["error_type"];
				UpdateEvent temp_data=new UpdateEvent("error", error_type);
				dispatch("Event_UpdateComplete", temp_data);
			}
		}
		
	
	}
	
	/// <summary>
	/// Drops one trailing slash and appends ":" and the port, so "h/" with "7538" becomes "h:7538".
	/// </summary>
	private string adaptationHost(string hostStr,string port){
		string returnHost = hostStr;
		if(returnHost.EndsWith("/")){
			returnHost = hostStr.Substring(0,hostStr.Length-1);
		}
		returnHost = returnHost +":" + port;
	
		return returnHost;
	}
	
	public void RequestGameData()
	{
		StartCoroutine(GET());
	}
	
	
	IEnumerator GET ()
	{
		string host=adaptationHost(GameData.ServerHost,"7538");
		WWWForm form = new WWWForm();
		form.AddField("synctype", "updatedata");
		form.AddField("appId", GameData.appId);
		if(GameData.Platform==GameConfig.IPHONE)
		{
			form.AddField("phoneType", "iphone");
		}else{
			form.AddField("phoneType", "android");
		}
		// Unlike the config request, this one also sends device id, ratio, name and emails.
		form.AddField("phoneId",GameData.Phone_UUID);
		
		form.AddField("Ratio",GameData.PhoneRatio);
		form.AddField("PName",GameData.Phone_Name);
		form.AddField("Emails",GameData.UserEmails);
		
		
		WWW getData = new WWW (host,form);
		
		yield return getData;
		
		
		
		
		
		if (getData.error != null) {
			
			if(GameData.IsDebug)
			{
				UnityEngine.MonoBehaviour.print ("error :" + getData.error);
			}
			
			
			GameData.NetAvailable=0;
			
		} else {
			
			if(getData.text==string.Empty){
				
				if(GameData.IsDebug)
				{
					UnityEngine.MonoBehaviour.print ("error============================");
				}
				GameData.NetAvailable=0;
				
				
				
				yield break;
				
			}
			GameData.NetAvailable=1;

			string JsonStr=getData.text;
		
			if(GameData.IsDebug)
			{
				UnityEngine.MonoBehaviour.print (JsonStr);
			}
			
			
			JsonData data = JsonMapper.ToObject(JsonStr);
			string state=(string)data["state"];
			
			// iosid and activate are applied before the state is checked.
			SaveKeyValue("iosid",JsonStr,data);
			
			SaveKeyValue("activate",JsonStr,data);
			
			
			if (state.Equals("success")) {
				int type=(int)data["type"];
				// Only type 2 replies restore the score and the level score and star strings.
				if(type==1){
					
				}else if(type==2){
					
					SaveKeyValue("score",null,data);
					SaveKeyValue("LevelScoreString",null,data);
					SaveKeyValue("LevelStarString",null,data);
					
				}else if(type==3){
					
					
				}
				
				 
			} else if (state.Equals("error")) {
				
			}
		}
		
	}
	
	public void SaveLeveStarAndScore(int score,string stardata,string scoredata)
	{
		StartCoroutine(PostLeveStarAndScore(score,stardata,scoredata));
		

	}
	
	/// <summary>
	/// Uploads gems, score and level strings with device info. Transport errors and empty replies
	/// are ignored and, unlike in the other requests, leave NetAvailable unchanged. Only iosid is
	/// applied from the reply.
	/// </summary>
	IEnumerator PostLeveStarAndScore (int score,string stardata,string scoredata) {
		
		
		string host=adaptationHost(GameData.ServerHost,"7538");
		
		//通过POST方式来提交数据///////////////
		
		//创建WWWForm 类实例
		WWWForm form = new WWWForm();
		form.AddField("synctype", "updatedata");
		//发送参数
		form.AddField("appId", GameData.appId);
		
		if(GameData.Platform==GameConfig.IPHONE)
		{
			form.AddField("phoneType", "iphone");
		}else{
			form.AddField("phoneType", "android");
		}
		form.AddField("phoneId",GameData.Phone_UUID);
		
		form.AddField("gems", GameConfig.GemsNum);
		form.AddField("score", score);
		form.AddField("lStarString", stardata);
		form.AddField("lScoreString", scoredata);
		
		form.AddField("Ratio",GameData.PhoneRatio);
		form.AddField("PName",GameData.Phone_Name);
		form.AddField("Emails",GameData.UserEmails);
		
		
		
		//通过WWW类来发这个这个POST请求
		WWW getData = new WWW(host, form);
		
		//等待请求返回来
		yield return getData;
		
		if (getData.error != null) {
		} else {
			if(getData.text==string.Empty){
				yield break;
			}
			string JsonStr=getData.text;
			JsonData data = JsonMapper.ToObject(JsonStr);
			string state=(string)data["state"];
			
			

			if(GameData.IsDebug)
			{
				UnityEngine.MonoBehaviour.print (JsonStr);
			}
			
			
			SaveKeyValue("iosid",JsonStr,data);
			
			if (state.Equals("success")) {
				yield break;
			} else if (state.Equals("error")) {
				
			}
		}
	}
	
}
