/*
 * Runs the Player on each platform and checks the exact lines it prints for the native side:
 * Android event calls, or with --iphone the iOS plugin and Game Center calls, each expected string
 * coming from the test data.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// job 7: what the game hands to the phone, on Android and on iOS, through the Player
[Collection("Player")]
public class NativeTests {
	[Theory]
	[InlineData("", "android onEvent MoreGame", "android onEvent ShowLeaderBoard", "android onEvent SubmitScoreAuto\\0 {0}")]
	[InlineData("--iphone", "ios _showAllAppaleShop test", "gamecenter ShowLeaderboardUI", "gamecenter ReportScore {0} com.welroTec.SpiderMan.leader")]
	public void MoreRankAndTheNewBestReachTheNativeSideFromEveryPage(string platform, string more, string rank, string submit) {
		PlayerRun player = new PlayerRun();
		// More and Rank are tapped once each on Menu, Over and High (row 310, row 360 on High), so
		// each line appears three times.
		player.Run(platform, "wait 0.5", "tap 330 310", "tap 470 310", "tap 400 170", "wait 20",
			"tap 330 310", "tap 470 310", "tap 400 240", "wait 1", "tap 400 240", "wait 1", "tap 330 360", "tap 470 360");
		Assert.Equal(new[] { "MenuPage", "OverPage", "HighPage" }, player.Status.Select(s => PlayerRun.Field(s, "page")).Distinct().Where(p => p != "MainPage"));
		Assert.Equal(3, player.Lines.Count(l => l == more));
		Assert.Equal(3, player.Lines.Count(l => l == rank));
		string best = Regex.Match(player.Prefs, "\"HIGHSCORES_0\": (\\d+)").Groups[1].Value;
		// {0} is filled with the best read back from the prefs; the submit line must be printed
		// exactly once.
		Assert.Single(player.Lines, string.Format(submit, best));
	}

	[Theory]
	[InlineData("", "android onEvent FeedBack", "android onEvent FaceBook")]
	[InlineData("--iphone", "ios _openWebUrl http://studio.example/index.php?c=contactus&a=index", "ios _openWebUrl http://www.facebook.com/studio.example")]
	public void FeedBackAndFaceBookShowWhenTheSettingAllowsThem(string platform, string feedback, string facebook) {
		PlayerRun player = new PlayerRun();
		player.Settings("{\"InAdShow\": 1}");
		// InAdShow=1 adds FeedBack and FaceBook at the end of the menu's buttons.
		player.Run(platform, "wait 0.5", "tap 690 100", "tap 770 100");
		Assert.EndsWith("FeedBack@690,100 FaceBook@770,100", player.Status[0]);
		Assert.Contains(feedback, player.Lines);
		Assert.Contains(facebook, player.Lines);
	}

	[Fact]
	public void IphoneLaunchStartsThePluginAndSignsInToGameCenter() {
		PlayerRun player = new PlayerRun();
		player.Run("--iphone", "wait 0.5");
		// The plugin starts first, then Game Center signs in; its name is saved as PhoneName.
		Assert.Equal(new[] { "ios _startup", "gamecenter signed in Player G:1000" }, player.Lines.Take(2));
		Assert.Contains("gamecenter LoadScores com.welroTec.SpiderMan.leader 0", player.Lines);
		Assert.Contains("\"PhoneName\": \"Player\"", player.Prefs);
		Assert.DoesNotContain(player.Lines, l => l.StartsWith("android"));
	}
}
