using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

// the server stand-in on loopback, for the tests of one class
public class ServerFixture : IDisposable {
	readonly Process server;
	readonly List<string> lines = new List<string>();

	public ServerFixture() {
		server = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "GameServer.dll")) {
			RedirectStandardOutput = true, UseShellExecute = false
		});
		// Blocks on the first line, so no test starts before the listener is up.
		Assert.StartsWith("server listening", server.StandardOutput.ReadLine());
		// A background thread keeps draining the output into lines; the lock guards the list
		// against Lines being read from the test thread.
		new Thread(() => {
			string line;
			while((line = server.StandardOutput.ReadLine()) != null) {
				lock(lines) {
					lines.Add(line);
				}
			}
		}) { IsBackground = true }.Start();
	}

	/// <summary>
	/// A copy made under the lock, so callers can enumerate it while the reader keeps adding.
	/// </summary>
	public List<string> Lines { get { lock(lines) { return lines.ToList(); } } }

	public void Dispose() {
		server.Kill();
		server.WaitForExit();
	}
}

// jobs 8 to 10 through the Player, with the server stand-in running
[Collection("Player")]
public class OnlineTests : IClassFixture<ServerFixture> {
	readonly ServerFixture server;

	public OnlineTests(ServerFixture server) {
		this.server = server;
	}

	// a player whose first launch (the activation) is behind it
	static PlayerRun Activated(string platform = "") {
		PlayerRun player = new PlayerRun();
		player.Run(platform, "wait 0.5");
		return player;
	}

	// goes from page to page (High, then Menu) until the button shows, closing other pop-ups
	static string Until(PlayerRun player, string button) {
		string status = player.Do("wait 1");
		// At most 12 rounds; Close goes before High and High before Menu, so a pop-up in the way
		// is shut before paging on.
		for(int i = 0; i < 12 && PlayerRun.Tap(status, button) == null; i++) {
			string tap = PlayerRun.Tap(status, "Close") ?? PlayerRun.Tap(status, "High") ?? PlayerRun.Tap(status, "Menu");
			player.Do(tap);
			status = player.Do("wait 1");
		}
		// On failure the message holds everything this launch printed.
		Assert.True(PlayerRun.Tap(status, button) != null, string.Join("\n", player.Lines));
		return status;
	}

	[Fact]
	public void FirstLaunchActivatesAndTheNextSyncsTheSettings() {
		int before = server.Lines.Count;
		PlayerRun player = Activated();
		Assert.Contains("\"activate\": 1", player.Prefs);
		Assert.Contains("\"GemNum\": 5", player.Prefs);
		Assert.DoesNotContain("tujian_appId", player.Prefs);
		// One updatedata request, answered from updatedata.json; the prefs hold activation and 5
		// gems but no recommended app yet.
		Assert.Single(server.Lines.Skip(before), l => l.Contains("synctype=updatedata") && l.EndsWith("-> updatedata.json"));

		player.Start();
		Until(player, "FeedBack");
		player.Quit();
		// The second launch asks for branddata, and each value listed below must end up in the
		// prefs.
		Assert.Contains(server.Lines.Skip(before), l => l.Contains("synctype=branddata") && l.EndsWith("-> branddata.json"));
		foreach(string saved in new[] { "\"RateAppId\": \"900000001\"", "\"tuijian_Rate\": 10", "\"tujian_icon\": \"tuiapp\"",
			"\"tujian_appId\": \"com.studio.tuiapp\"", "\"InAdShow\": 1", "\"IAdShow\": 1", "\"IAdUnit\": \"ca-app-pub-0000000000000000/0000000000\"",
			"\"flowtujian_icon\": \"flowapp\"", "\"flowtui_appleId\": \"com.studio.flowapp\"", "\"web_config_version\": 2" }) {
			Assert.Contains(saved, player.Prefs);
		}
		// FeedBack is missing from this launch's first status and listed in its last, so the
		// synced InAdShow takes effect while the menu is up.
		Assert.DoesNotContain("FeedBack@", player.Status[0]);
		Assert.Contains("FeedBack@690,100 FaceBook@770,100", player.Status.Last());
		Assert.Equal("MenuPage", PlayerRun.Field(player.Status.Last(), "page"));
	}

	[Fact]
	public void ScoreIsPostedWhenTheAppLosesFocusOrQuits() {
		int before = server.Lines.Count;
		PlayerRun player = new PlayerRun();
		// A fresh data folder: first launch, a game run to game over, then focus is lost and
		// regained.
		player.Run("", "wait 0.5", "tap 400 170", "wait 20", "focus off", "wait 0.5", "focus on");
		string best = player.Lines.Single(l => l.StartsWith("android onEvent SubmitScoreAuto")).Split(' ').Last();
		List<string> posted = server.Lines.Skip(before).Where(l => l.Contains(" score=")).ToList();
		Assert.Single(posted);
		// The one post carries the best just submitted, 5 gems and the 800x480 screen, with PName
		// and Emails empty on Android.
		Assert.Contains(" gems=5 score=" + best + " lStarString=1 lScoreString=1 Ratio=800x480 PName= Emails= -> saved", posted[0]);

		before = server.Lines.Count;
		// This run has no focus command; its single score post must carry phoneType=iphone and the
		// Game Center name.
		new PlayerRun().Run("--iphone", "wait 0.5", "tap 400 170", "wait 20");
		Assert.Single(server.Lines.Skip(before), l => l.Contains("phoneType=iphone") && l.Contains(" score=") && l.Contains("PName=Player"));
	}

	[Theory]
	[InlineData("", "android onEvent OpenGooglePlay com.studio.flowapp")]
	[InlineData("--iphone", "ios _openAppaleShop com.studio.flowapp")]
	public void FlowAdIsDownloadedOnceShownAndOpensItsStorePageOnce(string platform, string store) {
		int before = server.Lines.Count;
		PlayerRun player = Activated(platform);
		player.Start(platform);
		string status = Until(player, "FlowAd");
		// The flow ad sits at 410,40; after it is tapped, the High tap's status no longer lists
		// it.
		Assert.Contains("FlowAd@410,40", status);
		player.Do(PlayerRun.Tap(status, "FlowAd"));
		Assert.DoesNotContain("FlowAd@", player.Do(PlayerRun.Tap(status, "High")));
		player.Quit();
		Assert.Contains(store, player.Lines);
		// The icon is stored under Resources in the data folder, and the app's _flowtui pref marks
		// it as tapped.
		Assert.True(File.Exists(Path.Combine(player.Data, "Resources", "flowapp.png")));
		Assert.Contains("\"com.studio.flowapp_flowtui\": 1", player.Prefs);

		// Relaunched on the same data, the tapped ad never shows, and across both launches the
		// icon was requested only once.
		player.Run(platform, "wait 1", "tap 400 240", "wait 1", "tap 470 290", "wait 1", "tap 400 240", "wait 1");
		Assert.DoesNotContain(player.Status, s => s.Contains("FlowAd@"));
		Assert.Single(server.Lines.Skip(before), l => l.StartsWith("GET /images/icon/flowapp.png"));
	}

	[Fact]
	public void RecommendedAppPopUpOpensItsStorePageOrClosesAndWaitsItsTime() {
		PlayerRun player = Activated();
		player.Start();
		string status = Until(player, "View");
		Assert.Contains("windows=1", status);
		player.Do(PlayerRun.Tap(status, "View"));
		Assert.Contains("windows=0", player.Do("wait 1"));
		player.Quit();
		Assert.Contains("android onEvent OpenGooglePlay com.studio.tuiapp", player.Lines);
		Assert.Contains("\"com.studio.tuiapp_tui\": 1", player.Prefs);
		Assert.True(File.Exists(Path.Combine(player.Data, "Resources", "tuiapp.png")));

		player = Activated();
		player.Start();
		status = Until(player, "View");
		player.Do(PlayerRun.Tap(status, "Close"));
		// closed counts the statuses up to the Close tap; Skip(closed + 1) also drops the first
		// wait after it.
		int closed = player.Status.Count;
		for(int i = 0; i < 4; i++) {
			// Four rounds of a second's wait and a tap on High, or at 470,290, which leads from
			// the High page back to Menu.
			player.Do(PlayerRun.Tap(player.Do("wait 1"), "High") ?? "tap 470 290");
		}
		player.Quit();
		Assert.DoesNotContain(player.Status.Skip(closed + 1), s => s.Contains("windows=1"));
		Assert.DoesNotContain(player.Lines, l => l.Contains("OpenGooglePlay"));
	}

	[Fact]
	public void RatePopUpOnIphoneLikesOrThanks() {
		PlayerRun player = Activated("--iphone");
		player.Start("--iphone");
		string status = Until(player, "Like");
		player.Do(PlayerRun.Tap(status, "Like"));
		Assert.Contains("windows=0", player.Do("wait 1"));
		player.Quit();
		// Like opens the store's rating page with the synced RateAppId and sets Rated.
		Assert.Contains("ios _goToAppStoreRate 900000001", player.Lines);
		Assert.Contains("\"Rated\": 1", player.Prefs);

		player = Activated("--iphone");
		player.Start("--iphone");
		status = Until(player, "No");
		player.Do(PlayerRun.Tap(status, "No"));
		// No leaves one window, a thanks window without Like; closing it also sets Rated, and no
		// rating page is opened.
		string thanks = player.Do("wait 1");
		Assert.Contains("windows=1", thanks);
		Assert.DoesNotContain("Like@", thanks);
		player.Do(PlayerRun.Tap(thanks, "Close"));
		Assert.Contains("windows=0", player.Do("wait 1"));
		player.Quit();
		Assert.Contains("\"Rated\": 1", player.Prefs);
		Assert.DoesNotContain(player.Lines, l => l.Contains("_goToAppStoreRate"));
	}
}
