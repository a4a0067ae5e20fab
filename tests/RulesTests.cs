using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// the rules the jobs rest on, run without the frame loop
public class RulesTests {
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
		Assert.Equal(11, plain);
		Assert.Equal("payload", received);

		dispatcher.removeEventListener("done", new EventHandlerFunction(Count));
		dispatcher.dispatch("done");
		Assert.Equal(11, plain);
		Assert.Null(received);
	}

	[Fact]
	public void LinkedPairIsPulledBackToItsRestDistance() {
		Vec a = new Vec(0, 0);
		Vec b = new Vec(3, 4);
		a.addLink(b);
		b.x = 6;
		b.y = 8;
		a.adjustLinks();
		Assert.Equal(5f, a.distance(b), 3);
		Assert.Equal(3f, (a.x + b.x) / 2, 3);

		Vec hand = new Vec(0, 0);
		Vec end = new Vec(10, 0);
		hand.adjustUnitRate(end, 2f, 0.25f);
		Assert.Equal(2f, hand.distance(end), 3);
		Assert.Equal(2f, hand.x, 3);
	}

	[Fact]
	public void UnlockLevelIsTheLastLevelWithAScore() {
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
				shown = Enumerable.Range(0, 10).Single(d => child.GetChild(d).position.y < 500) + shown;
			}
		}
		return shown;
	}

	[Fact]
	public void ScoreDisplayShowsTheDigitsOfTheNumberAndHidesTheRest() {
		Num num = Engine.Asset(new GameObject("Num")).AddComponent<Num>();
		num.ScoreNum = Enumerable.Range(0, 10).Select(d => Engine.Asset(new GameObject(d.ToString()))).ToArray();
		GameScoreScript display = new GameObject("display").AddComponent<GameScoreScript>();
		display.num = num;
		display.Name = "ScoreNum";
		display.wei = 4;
		display.init();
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
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "rules-" + System.Guid.NewGuid().ToString("N"));
		GameData.InitAry();
		GameData.saveHighSore(0, 50, false);
		GameData.saveHighSore(0, 30, false);
		Assert.Equal(50, GameData.getHighScore(0));
		Assert.Equal(50, PlayerPrefs.GetInt("HIGHSCORES_0"));
	}
}
