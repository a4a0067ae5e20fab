using System.Collections;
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
}
