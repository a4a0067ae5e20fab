/*
 * Drives the built Player through PlayerRun as a user would: each test types waits and taps at
 * screen points, then reads the status lines and the sound and native-event lines the game prints.
 * Buttons are hit at the points the status lists, such as Go at 400,170 and High at 400,240 on the
 * menu. A PlayerRun reused for another Run keeps its data folder, so saved prefs such as the best
 * score carry over from launch to launch.
 */
using System.Linq;
using Xunit;

// jobs 1 to 6, each through the Player as a user starts it (the Player tests run one at a time:
// the server stand-in of the online tests listens on the address they all use)
[Collection("Player")]
public class GameJobsTests {
	const string Go = "tap 400 170";
	/// <summary>
	/// Launch, tap Go, let play settle: three status lines, the second right after the Go tap.
	/// </summary>
	static readonly string[] Started = { "wait 0.5", Go, "wait 1" };

	[Fact]
	public void LaunchShowsTheMenuUntilTheTrialEnds() {
		PlayerRun player = new PlayerRun();
		// One data folder for all five launches; Lines restarts at each launch, so each of the
		// first four must report VerifyPackageId anew.
		for(int launch = 1; launch <= 4; launch++) {
			player.Run("", "wait 0.5");
			Assert.Equal("MenuPage", PlayerRun.Field(player.Status.Last(), "page"));
			Assert.Contains("android onEvent VerifyPackageId", player.Lines);
		}
		// The fifth launch is locked: every status reads page=locked and lists no button, so the
		// taps reach nothing.
		player.Run("", "wait 0.5", Go, "tap 400 240", "wait 1");
		Assert.All(player.Status, s => Assert.Contains("page=locked", s));
		Assert.All(player.Status, s => Assert.EndsWith("buttons=", s));
	}

	[Fact]
	public void MenuHeroStandsOnTheLedgeAndTapsShootWebs() {
		PlayerRun player = new PlayerRun();
		// Status[0] follows the 2 s wait; the tap at 600,100 hits no button and shoots a web, so
		// ShootClip is the next line.
		player.Run("", "wait 2", "tap 600 100", "tap 330 310", "tap 470 310");
		string standing = player.Status[0];
		Assert.InRange(int.Parse(PlayerRun.Field(standing, "hero").Split(',')[1]), 340, 400);
		Assert.Contains("Go@400,170 High@400,240 More@330,310 Rank@470,310", standing);
		Assert.DoesNotContain("FeedBack", standing);
		Assert.DoesNotContain("FaceBook", standing);
		Assert.Equal("sound ShootClip", player.Lines[player.Lines.IndexOf(player.Status[0]) + 1]);
		Assert.Contains("android onEvent MoreGame", player.Lines);
		Assert.Contains("android onEvent ShowLeaderBoard", player.Lines);
	}

	// taps up ahead of the hero, so that each web takes a block overhead
	static string[] Swing(int times) {
		// Each swing is 18 frames of waiting plus the two frames of a tap.
		return Enumerable.Range(0, times).SelectMany(i => new[] { "wait 0.3", "tap 450 40" }).ToArray();
	}

	[Fact]
	public void PlaySwingsTheHeroOnWebsAcrossTheFieldsAndALongRunEndsWithAnInterstitial() {
		PlayerRun player = new PlayerRun();
		player.Run("", Started.Concat(Swing(330)).Concat(new[] { "wait 20" }).ToArray());
		// The first line printed after the Go tap's status is HideAds.
		Assert.Equal("android onEvent HideAds", player.Lines[player.Lines.IndexOf(player.Status[1]) + 1]);
		string last = player.Status.Last(s => s.Contains("page=MainPage"));
		Assert.True(PlayerRun.Score(last) > 4400, last);
		Assert.InRange(int.Parse(PlayerRun.Field(last, "hero").Split(',')[0]), 0, 800);
		Assert.Contains("buttons=Pause@30,28", last);
		// At least 300 of the 330 taps must shoot a web.
		Assert.True(player.Lines.Count(l => l == "sound ShootClip") >= 300);
		Assert.Contains("page=OverPage", player.Status.Last());
		Assert.Equal("android onEvent Interstitial", player.Lines[player.Lines.IndexOf("sound GameOverClip") + 1]);
	}

	[Fact]
	public void PauseWindowStopsPlayUntilItIsTapped() {
		PlayerRun player = new PlayerRun();
		player.Run("", Started.Concat(new[] { "tap 30 28", "wait 1", "wait 1", "tap 400 240", "wait 1", "wait 1" }).ToArray());
		string[] s = player.Status.Skip(1).ToArray();
		// After Skip(1): s[2] follows the Pause tap, s[3] and s[4] two waits, s[5] the Black tap,
		// s[6] and s[7] the last waits.
		Assert.Contains("windows=1", s[3]);
		Assert.Contains("buttons=Black@400,240", s[3]);
		// Paused, a whole second leaves the hero where it was.
		Assert.Equal(PlayerRun.Field(s[3], "hero"), PlayerRun.Field(s[4], "hero"));
		Assert.Contains("windows=0", s[6]);
		Assert.Equal("android onEvent HideAds", player.Lines.Last(l => l.StartsWith("android")));
		Assert.True(PlayerRun.Score(s[7]) > PlayerRun.Score(s[6]));
		Assert.Contains("android onEvent ShowAds", player.Lines);
		Assert.Contains("android onEvent Interstitial", player.Lines);
	}

	[Fact]
	public void GameOverSavesTheBestThenTheHighPageShowsIt() {
		PlayerRun player = new PlayerRun();
		player.Run("", Started.Concat(new[] { "wait 20" }).ToArray());
		string over = player.Status.Last();
		Assert.Contains("page=OverPage", over);
		Assert.Contains("Play@400,170 Menu@400,240 More@330,310 Rank@470,310", over);
		string submitted = player.Lines.Single(l => l.StartsWith("android onEvent SubmitScoreAuto"));
		int best = int.Parse(submitted.Split(' ').Last());
		Assert.Equal("android onEvent ShowAds", player.Lines[player.Lines.IndexOf(submitted) + 1]);
		Assert.True(best > 100);
		Assert.Contains("\"HIGHSCORES_0\": " + best, player.Prefs);

		// Same data: High shows the saved best (status 2), 470,290 goes back to Menu (4), High
		// again, then 330,290 starts play (8).
		player.Run("", "wait 0.5", "tap 400 240", "wait 1", "tap 470 290", "wait 1", "tap 400 240", "wait 1", "tap 330 290", "wait 1");
		Assert.Equal(best, PlayerRun.Score(player.Status[2]));
		Assert.Contains("page=HighPage", player.Status[2]);
		Assert.Contains("page=MenuPage", player.Status[4]);
		Assert.Contains("page=MainPage", player.Status[8]);
	}

	[Fact]
	public void WithoutTheServerThereIsNoFlowAdAndNoPopUp() {
		PlayerRun player = new PlayerRun();
		player.Settings("{\"activate\": 1, \"RateAppId\": \"900000001\", \"tuijian_Rate\": 10, \"tujian_icon\": \"tuiapp\", \"tujian_appId\": \"com.studio.tuiapp\", \"flowtujian_icon\": \"flowapp\", \"flowtui_appleId\": \"com.studio.flowapp\"}");
		foreach(string platform in new[] { "", "--iphone" }) {
			player.Run(platform, "wait 1", "tap 400 240", "wait 1", "tap 470 290", "wait 1", "tap 400 240", "wait 1", "tap 470 290", "wait 1", Go, "wait 1");
			Assert.All(player.Status, s => Assert.Contains("windows=0", s));
			Assert.DoesNotContain(player.Status, s => s.Contains("FlowAd@"));
			Assert.Contains("page=MainPage", player.Status.Last());
		}
	}
}
