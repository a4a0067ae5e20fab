/*
 * On iPhone, signs the local player into the platform's social service. Once authenticated, it
 * builds one leaderboard wrapper per configured id, filtered to the local user, and loads its
 * scores. Scores are submitted by leaderboard index through ReportScore, which contacts the
 * service only outside debug mode. If no phone name is stored yet, the signed-in user name is
 * saved as it.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections;

public class GameCenter : MonoBehaviour {
	private static ArrayList m_Leaderboard;
	private bool gameOver=false;
	// Use this for initialization
	void Start () {
		if(GameData.Platform==GameConfig.IPHONE){
			// m_Leaderboard is static and is created only on iPhone; ProcessAuthentication fills
			// it after a successful sign-in.
			m_Leaderboard=new ArrayList();
			Social.localUser.Authenticate (ProcessAuthentication);
		}
	}
	void Update () {
	}
	public void ShowLeaderboard(){
		Social.ShowLeaderboardUI();
	}
	public void SubmitScore (int score,int index) {
		// The index picks the entry in GameData.leaderboardID, which must hold a string at that
		// position.
		ReportScore (score,(string)GameData.leaderboardID[index]);
	}
	
	void OnGUI () {
	}
	void ProcessAuthentication (bool success) {
		if (success) {
			Debug.Log ("Authenticated, checking achievements");
			if(GameData.Phone_Name==string.Empty){
				GameData.Phone_Name=Social.localUser.userName;
				PlayerPrefs.SetString("PhoneName",GameData.Phone_Name);
			}
			// GameData.LeaderNum boards are created, with board i matched to leaderboardID[i], so
			// leaderboardID needs at least that many entries.
			for(int i=0;i<GameData.LeaderNum;i++){
				FISHILeaderboard board = new FISHILeaderboard(Social.CreateLeaderboard());
				board.Index=i;
				board.SetId((string)GameData.leaderboardID[i]);
				string[] users = new string[]{Social.localUser.id};
				board.SetUserFilter(users);
				board.LoadScores();
				m_Leaderboard.Add(board);
			}
		}
		else {
			Debug.Log ("Failed to authenticate with Game Center.");
		}
	}

	void ProcessLoadedAchievements (IAchievement[] achievements) {
		if (achievements.Length == 0)
			Debug.Log ("Error: no achievements found");
		else
			Debug.Log ("Got " + achievements.Length + " achievements");
		// Full progress of 100 is reported for one fixed achievement, whatever count was found.
		Social.ReportProgress("Achievement01", 100.0f, result => {
			if (result)
				Debug.Log ("Successfully reported achievement progress");
			else
				Debug.Log ("Failed to report achievement");
		});
	}

	// Report a specific achievement
	void ReportAchievement (string achievementId, double progress) {
		Social.ReportProgress(achievementId, progress, result => {
			Debug.Log (result ? string.Format ("Successfully reported achievement {0}", achievementId) : string.Format ("Failed to report achievement {0}", achievementId));
		});
	}
	
	void ReportScore (long score ,string leaderboardID) {
		print ("Reporting score " + score + " on leaderboard " + leaderboardID);
		if(!GameData.IsDebug){
			// The callback only logs the outcome; a failed report is not retried.
			Social.ReportScore (score, leaderboardID, success => {
				Debug.Log (success ? "Reported score to leaderboard successfully" : "Failed to report score");
			});
		}
	}
}
