// Stand-in for Unity's Social API with Game Center: signs in a local player, keeps the scores
// reported in this run and loads them back; the leaderboard window is a printed line.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {

	public interface IScore {
		long value { get; }
	}

	public interface ILocalUser {
		string userName { get; }
		string id { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ILeaderboard {
		string id { get; set; }
		IScore localUserScore { get; }
		void SetUserFilter(string[] userIDs);
		void LoadScores(Action<bool> callback);
	}

	public interface IAchievement {
		string id { get; }
	}
}

namespace UnityEngine {

	public static class Social {
		static readonly Dictionary<string, long> reported = new Dictionary<string, long>();

		class LocalUser : ILocalUser {
			public string userName { get { return "Player"; } }
			public string id { get { return "G:1000"; } }

			public void Authenticate(Action<bool> callback) {
				Debug.Log("gamecenter signed in " + userName + " " + id);
				// Sign-in always succeeds at once, unlike Unity, where it can fail or wait on the
				// player.
				callback(true);
			}
		}

		class Score : IScore {
			public long value { get; set; }
		}

		class Leaderboard : ILeaderboard {
			public string id { get; set; }
			public IScore localUserScore { get; private set; }

			/// <summary>
			/// The filter is ignored here, unlike Unity, where it limits whose scores LoadScores
			/// fetches.
			/// </summary>
			public void SetUserFilter(string[] userIDs) {}

			public void LoadScores(Action<bool> callback) {
				reported.TryGetValue(id ?? string.Empty, out long best);
				localUserScore = new Score { value = best };
				Debug.Log("gamecenter LoadScores " + id + " " + best);
				callback(true);
			}
		}

		public static ILocalUser localUser { get; } = new LocalUser();

		public static ILeaderboard CreateLeaderboard() {
			return new Leaderboard();
		}

		public static void ShowLeaderboardUI() {
			Debug.Log("gamecenter ShowLeaderboardUI");
		}

		public static void ReportScore(long score, string board, Action<bool> callback) {
			Debug.Log("gamecenter ReportScore " + score + " " + board);
			if(!reported.ContainsKey(board) || reported[board] < score) {
				reported[board] = score;
			}
			callback(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Debug.Log("gamecenter ReportProgress " + achievementID + " " + progress);
			callback(true);
		}
	}
}
