/*
 * Calls game classes directly, without the Player process or the frame loop, one rule per test:
 * event dispatch, the interval timer, linked points, the score display, best scores and their
 * submission, online settings, and the pop-up and flow-ad conditions. Several tests share static
 * GameData fields and prefs, so each of them first sets the values its asserts read.
 */
using System;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

// the rules the jobs rest on, run without the frame loop (one at a time: they share the game's settings)
public class RulesTests {
	static RulesTests() {
		// A fresh folder per run, so the prefs these tests save meet no earlier ones.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N"));
	}

	[Fact]
	public void DispatcherCallsListenersWithAndWithoutDataAndTakesThemBack() {
		EventDispatcher dispatcher = new GameObject("dispatcher").AddComponent<EventDispatcher>();
		int plain = 0;
		object received = null;
		void Count() { plain++; }
		dispatcher.addEventListener("done", new EventHandlerFunction(Count));
		dispatcher.addEventListener("done", new DataEventHandlerFunction(e => received = e.data));
		dispatcher.addEventListener(7, () => plain += 10);

		dispatcher.dispatch("done", "payload");
		dispatcher.dispatch(7);
		dispatcher.dispatch("nobody listens");
		// Count adds 1 on "done" and the key-7 listener adds 10, giving 11; a key with no listener
		// changes nothing.
		Assert.Equal(11, plain);
		Assert.Equal("payload", received);

		// A new delegate for the same local function equals the one added, so it removes it.
		dispatcher.removeEventListener("done", new EventHandlerFunction(Count));
		dispatcher.dispatch("done");
		Assert.Equal(11, plain);
		// The data listener stays and runs again, storing the null data of this dispatch, while
		// plain stays 11.
		Assert.Null(received);
	}

	/// <summary>
	/// The timer is given the method name Ring; Bell, on the same object, counts how often it runs.
	/// </summary>
	class Bell : MonoBehaviour {
		public int rung;
		void Ring() { rung++; }
	}

	[Fact]
	public void TimerClearedWhilePausedFiresWhenStartedAgain() {
		IntervalTimer timer = new GameObject("timer").AddComponent<IntervalTimer>();
		Bell bell = timer.gameObject.AddComponent<Bell>();
		timer.StartIntervalOneTime("Ring", null, null, 0f, 0f);
		timer.PauseTimer();
		timer.ClearInterval();
		// Pause, clear, start again: one LateUpdate must ring once, so clearing also ends the
		// pause.
		timer.StartIntervalOneTime("Ring", null, null, 0f, 0f);
		timer.gameObject.SendMessage("LateUpdate");
		Assert.Equal(1, bell.rung);
	}

	[Fact]
	public void LinkedPairIsPulledBackToItsRestDistance() {
		Vec a = new Vec(0, 0);
		Vec b = new Vec(3, 4);
		a.addLink(b);
		b.x = 6;
		b.y = 8;
		// Linked 5 apart, then stretched to 10; adjusting brings them back to 5 with their middle
		// still at x=3, so each end takes half the pull along x.
		a.adjustLinks();
		Assert.Equal(5f, a.distance(b), 3);
		Assert.Equal(3f, (a.x + b.x) / 2, 3);

		Vec hand = new Vec(0, 0);
		Vec end = new Vec(10, 0);
		// The 10 apart becomes 2, and hand ends at x=2, having moved 2 of the 8 in excess, the
		// quarter passed as rate.
		hand.adjustUnitRate(end, 2f, 0.25f);
		Assert.Equal(2f, hand.distance(end), 3);
		Assert.Equal(2f, hand.x, 3);
	}

	[Fact]
	public void UnlockLevelIsTheLastLevelWithAScore() {
		// Null, empty and all-zero scores give -1; 5|0|3|0 gives 4.
		Assert.Equal(-1, GameData.GetUnlockLevel(null));
		Assert.Equal(-1, GameData.GetUnlockLevel(string.Empty));
		Assert.Equal(-1, GameData.GetUnlockLevel("0|0"));
		Assert.Equal(4, GameData.GetUnlockLevel("5|0|3|0"));
	}

	// the digits a display shows, the most significant first
	static string Shown(GameScoreScript display) {
		string shown = string.Empty;
		foreach(Transform child in display.transform) {
			if(child.GetComponent<Num>().visible) {
				// Exactly one of the ten digit children sits below y=500; children come lowest
				// place first, so prepending puts the most significant digit first.
				shown = Enumerable.Range(0, 10).Single(d => child.GetChild(d).position.y < 500) + shown;
			}
		}
		return shown;
	}

	[Fact]
	public void ScoreDisplayShowsTheDigitsOfTheNumberAndHidesTheRest() {
		Num num = Engine.Asset(new GameObject("Num")).AddComponent<Num>();
		// One object per digit, 0 to 9 in order, so a child's index is its digit.
		num.ScoreNum = Enumerable.Range(0, 10).Select(d => Engine.Asset(new GameObject(d.ToString()))).ToArray();
		GameScoreScript display = new GameObject("display").AddComponent<GameScoreScript>();
		display.num = num;
		display.Name = "ScoreNum";
		display.wei = 4;
		display.init();
		// Before setNumber it shows 0; 7 hides the higher places, and 10 keeps its inner zero.
		Assert.Equal("0", Shown(display));
		display.setNumber(305);
		Assert.Equal("305", Shown(display));
		display.setNumber(7);
		Assert.Equal("7", Shown(display));
		display.setNumber(10);
		Assert.Equal("10", Shown(display));
	}

	[Fact]
	public void BestScoreIsKeptOnlyWhenHigher() {
		GameData.InitAry();
		GameData.saveHighSore(0, 50, false);
		GameData.saveHighSore(0, 30, false);
		// 30 is below the kept 50, so neither memory nor the saved pref changes.
		Assert.Equal(50, GameData.getHighScore(0));
		Assert.Equal(50, PlayerPrefs.GetInt("HIGHSCORES_0"));
	}

	[Fact]
	public void ScoreIsSubmittedOnlyWhenTheBestPassesTheOneSubmittedBefore() {
		GameData.InitAry();
		AndroidInterface phone = new GameObject("phone").AddComponent<AndroidInterface>();
		StringWriter printed = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(printed);
		// The call prints to the console; output is captured here and restored in finally even
		// when a call throws.
		try {
			GameData.HIGHSCORE[0] = 120;
			phone.SubmitScoreAuto(0);
			phone.SubmitScoreAuto(0);
			GameData.HIGHSCORE[0] = 200;
			// 120 prints once, since the repeat is not above what was submitted; 200 then prints.
			phone.SubmitScoreAuto(0);
		} finally {
			Console.SetOut(console);
		}
		Assert.Equal(new[] { "android onEvent SubmitScoreAuto\\0 120", "android onEvent SubmitScoreAuto\\0 200" }, printed.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries));
		Assert.Equal(200, GameData.SubmitHighScore[0]);
		Assert.Equal(true, GameData.CanSubmitToServer[0]);
	}

	[Fact]
	public void GameCenterScoreIsLoadedBackOnlyWhenHigher() {
		GameData.InitAry();
		GameData.saveHighSore(0, 300, false);
		foreach(int reported in new[] { 700, 500 }) {
			string board = "board" + reported;
			// 700 beats the 300 kept and is taken; 500 is below 700 and leaves both values.
			Social.ReportScore(reported, board, ok => {});
			FISHILeaderboard leaderboard = new FISHILeaderboard(Social.CreateLeaderboard());
			leaderboard.SetId(board);
			leaderboard.LoadScores();
		}
		Assert.Equal(700, GameData.getHighScore(0));
		Assert.Equal(700, GameData.SubmitHighScore[0]);
	}

	[Fact]
	public void OnlineSettingsAreSavedByTheirRules() {
		PhoneInterface phone = new GameObject("phone").AddComponent<PhoneInterface>();
		string json = "{\"TuiAppId\": \"app.two\", \"CongfigVersion\": 3, \"IAd_Unit\": \"\"}";
		JsonData data = JsonMapper.ToObject(json);
		GameData.tujian_appId = "app.one";
		GameData.SaveIntPrefs("app.one_tui", 1);
		GameData.SaveIntPrefs("LastPopTuiTimes", 99);
		// Replacing the recommended app clears the old app's _tui pref and resets LastPopTuiTimes.
		phone.SaveKeyValue("TuiAppId", json, data);
		Assert.Equal("app.two", GameData.tujian_appId);
		Assert.Equal(0, PlayerPrefs.GetInt("app.one_tui"));
		Assert.Equal(0, PlayerPrefs.GetInt("LastPopTuiTimes"));

		GameData.web_config_version = 5;
		phone.SaveKeyValue("CongfigVersion", json, data);
		// The version only rises: 3 does not replace 5 but does replace 1.
		Assert.Equal(5, GameData.web_config_version);
		GameData.web_config_version = 1;
		phone.SaveKeyValue("CongfigVersion", json, data);
		Assert.Equal(3, GameData.web_config_version);

		GameData.IAd_Unit = "unit.kept";
		phone.SaveKeyValue("IAdUnit", json, data);
		// IAd_Unit is empty in the JSON, so the unit already set stays.
		Assert.Equal("unit.kept", GameData.IAd_Unit);
	}

	[Fact]
	public void PopUpsWaitTheirSpacingAndNeedTheNetwork() {
		PageInterface page = new GameObject("page").AddComponent<PageInterface>();
		GameData.NetAvailable = 0;
		Assert.False(page.EnablePopTui());
		Assert.False(page.EnablePopRate());
		GameData.NetAvailable = 1;
		GameData.SaveIntPrefs("LastPopTuiTimes", 0);
		GameData.SaveIntPrefs("LastPopRateTimes", 0);
		// With the network and no earlier pop-up each check passes once; the next check right
		// after is refused.
		Assert.True(page.EnablePopTui());
		Assert.False(page.EnablePopTui());
		Assert.True(page.EnablePopRate());
		Assert.False(page.EnablePopRate());
	}

	[Fact]
	public void FlowAdShowsOnlyWithItsSettingsTheNetworkAndUntilTapped() {
		FlowAds flow = new GameObject("flow").AddComponent<FlowAds>();
		GameData.NetAvailable = 1;
		GameData.flowtujian_icon = string.Empty;
		GameData.flowtui_appleId = "flow.app";
		// The flow ad needs an icon name, the network and no _flowtui pref of 1 for its app; each
		// missing condition blocks it.
		Assert.False(flow.CanShow());
		GameData.flowtujian_icon = "flowicon";
		Assert.True(flow.CanShow());
		GameData.NetAvailable = 0;
		Assert.False(flow.CanShow());
		GameData.NetAvailable = 1;
		GameData.SaveIntPrefs("flow.app_flowtui", 1);
		Assert.False(flow.CanShow());
	}
}
