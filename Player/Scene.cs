// Stands in for the Unity scene and the prefabs the game's public fields name: the camera with
// ScreenAdaptation, the GameControl object, the pages, the hero, windows, pop-ups, score digits,
// the flow ad and 24 fields of rooftops and overhead blocks. Art is a blank placeholder (an empty
// object with a renderer); what can be tapped or stood on has a BoxCollider2D.
using System.Collections.Generic;
using UnityEngine;

static class Scene {
	// a point of the 800 x 480 design (origin top left) as a local position on a page at 0,0
	static Vector3 At(float x, float y, float z = 0) {
		// Design pixels become world units at 100 to one. The camera built below has
		// orthographicSize 2.4, so its 4.8 units of height cover the 480 design rows.
		return new Vector3(CoordinateSystem.FlashXToUnityX(x) / 100f, CoordinateSystem.FlashYToUnityY(y) / 100f, z);
	}

	/// <summary>
	/// Marking it as an asset keeps it and everything under it out of Engine.IsLive, so it gets no
	/// Start or Update and is found by neither FindObjects nor a tap until a clone of it exists.
	/// </summary>
	static GameObject Prefab(string name) {
		return Engine.Asset(new GameObject(name));
	}

	static GameObject Child(GameObject parent, string name, Vector3 local) {
		GameObject go = new GameObject(name);
		// The parent is set before the local position because the parent setter keeps the world
		// position; localPosition then puts the child at that offset. A child of a prefab is not
		// live either, since IsLive checks the root.
		go.transform.parent = parent.transform;
		go.transform.localPosition = local;
		return go;
	}

	/// <summary>
	/// Placeholder art has a Renderer but no collider, so a tap passes through it.
	/// </summary>
	static GameObject Art(string name) {
		GameObject art = Prefab(name);
		art.AddComponent<Renderer>();
		return art;
	}

	/// <summary>
	/// One prefab per name, in the given order; for the score digits below, index 0 holds "0" and
	/// index 9 holds "9".
	/// </summary>
	static GameObject[] Arts(params string[] names) {
		List<GameObject> arts = new List<GameObject>();
		foreach(string name in names) {
			arts.Add(Art(name));
		}
		return arts.ToArray();
	}

	static BoxCollider2D Box(GameObject go, float width, float height) {
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		// Sizes come in design pixels and are stored in world units, so a 120 x 50 button gets a
		// 1.2 x 0.5 box, which BoxCollider2D scales again by lossyScale.
		box.size = new Vector2(width / 100f, height / 100f);
		return box;
	}

	// a button on a page at a design point, or a prefab of its own when it has no parent
	static GameButton Button(GameObject parent, string name, Vector3 local, float width = 120, float height = 50) {
		GameObject go = parent == null ? Prefab(name) : Child(parent, name, local);
		go.AddComponent<Renderer>();
		// This box is what Physics2D.Raycast finds under a tap, and Engine then sends the mouse
		// messages to the scripts on this object.
		Box(go, width, height);
		return go.AddComponent<GameButton>();
	}

	// a block to stand on or hang a web on, given by its design rectangle
	static GameObject Block(GameObject parent, float left, float top, float right, float bottom) {
		// The block is centred on its rectangle: the ground Block(menu, 0, 420, 800, 480) sits at
		// design point 400,450 with an 8 x 0.6 unit box.
		GameObject go = Child(parent, "Block", At((left + right) / 2, (top + bottom) / 2));
		go.AddComponent<Renderer>();
		Box(go, right - left, bottom - top);
		return go;
	}

	static T Component<T>(GameObject go) where T : Component {
		return go.AddComponent<T>();
	}

	public static void Build() {
		// Built first because the pop-up's image loader and the flow ad below both link to its
		// UHttp component.
		GameObject uhttp = Prefab("UHttp");
		uhttp.AddComponent<UHttp>();

		// The pop-up and its parts are separate prefabs joined only by fields. Cloning maps a
		// reference into the cloned hierarchy to its copy and keeps any other reference as it is,
		// so a cloned Popup still links to these part prefabs.
		Popup popup = Component<Popup>(Prefab("Popup"));
		popup.wintop_link = Component<wintop>(Prefab("wintop"));
		popup.wintop_link.title = Arts("RateTitle", "ThanksTitle", "AppTitle");
		popup.wintopMess_link = Component<wintopMess>(Prefab("wintopMess"));
		popup.wintopMess_link.message = Arts("RateMessage", "ThanksMessage");
		popup.wincenterbutton_link = Component<wincenterbutton>(Prefab("wincenterbutton"));
		popup.wincenterbutton_link.title = Arts("Like", "No", "Close", "View");
		// ButtonBG hangs under the wincenterbutton object, so the status line names it after
		// another child of that object when one exists, else ButtonBG.
		popup.wincenterbutton_link.ButtonBG = Button(popup.wincenterbutton_link.gameObject, "ButtonBG", new Vector3(1.1f, -0.175f, 0), 200, 30);
		popup.winButtomButton_link = Component<winButtomButton>(Prefab("winButtomButton"));
		popup.winButtomButton_link.title = Arts("Like", "No", "Close");
		popup.winButtomButton_link.ButtonBG = Button(popup.winButtomButton_link.gameObject, "ButtonBG", new Vector3(1.1f, -0.2f, 0), 200, 34);
		popup.winImageload_link = Component<winImageload>(Prefab("winImageload"));
		popup.winImageload_link.UHttp_link = uhttp.GetComponent<UHttp>();
		popup.winImageload_link.Images = Child(popup.winImageload_link.gameObject, "Icon", new Vector3(1.1f, -0.4f, 0));
		popup.winImageload_link.Images.AddComponent<Renderer>();

		Human human = Component<Human>(Prefab("Human"));
		human.Body2_link = Component<Body2>(Prefab("Body2"));
		human.Body2_link.Body_link = Arts("Head");
		human.Wire_link = Component<Wire>(Prefab("Wire"));

		GameObject mainCamera = new GameObject("Main Camera");
		mainCamera.transform.position = new Vector3(0, 0, -10);
		Camera camera = mainCamera.AddComponent<Camera>();
		// With the 800/480 aspect the view spans 8 x 4.8 world units, the whole 800 x 480 design
		// at 100 pixels a unit.
		camera.orthographicSize = 2.4f;
		ScreenAdaptation adaptation = mainCamera.AddComponent<ScreenAdaptation>();

		// GameControl and the camera are plain scene objects, not prefabs, so their scripts run
		// from the first frame, IMouseState included.
		GameObject control = new GameObject("GameControl");
		control.AddComponent<IMouseState>();
		GameControl game = control.AddComponent<GameControl>();
		game.CameraObject = adaptation;
		game.Time_link = Component<IntervalTimer>(Prefab("IntervalTimer"));
		game.adView_link = Component<AdS>(Prefab("AdS"));
		// The status line says page=locked while a live object's name starts with LockView, which
		// for this prefab means a clone of it is in the scene.
		game.LockUILink = Art("LockView");
		game.AndInterface = Prefab("AndroidInterface");
		game.AndInterface.AddComponent<AndroidInterface>();
		game.IpInterface = Prefab("IphoneInterface");
		game.IpInterface.AddComponent<IphoneInterface>().GameCenter_link = Component<GameCenter>(Prefab("GameCenter"));

		game.Sound = Child(control, "Sound", Vector3.zero).AddComponent<SoundManage>();
		game.Sound.gameObject.AddComponent<AudioSource>();
		game.Sound.HighScoreClip = new AudioClip { name = "HighScoreClip" };
		game.Sound.BubbleClip = new AudioClip { name = "BubbleClip" };
		game.Sound.ShootClip = new AudioClip { name = "ShootClip" };
		game.Sound.GameOverClip = new AudioClip { name = "GameOverClip" };
		game.Music = Child(control, "Music", Vector3.zero).AddComponent<MusicManage>();
		game.Music.gameObject.AddComponent<AudioSource>();

		// Unlike the pages, the flow ad is a live child of GameControl, and its tappable button is
		// the same object given as Image.
		game.FlowAdsObject = Child(control, "FlowAds", Vector3.zero).AddComponent<FlowAds>();
		game.FlowAdsObject.Control = game;
		game.FlowAdsObject.UHttp_link = uhttp.GetComponent<UHttp>();
		game.FlowAdsObject.ImageButton = Button(game.FlowAdsObject.gameObject, "FlowAd", Vector3.zero, 60, 60);
		game.FlowAdsObject.Image = game.FlowAdsObject.ImageButton.gameObject;

		Num num = Component<Num>(Prefab("Num"));
		num.ScoreNum = Arts("0", "1", "2", "3", "4", "5", "6", "7", "8", "9");

		GameObject menu = Prefab("MenuPage");
		MenuPage menuPage = menu.AddComponent<MenuPage>();
		menuPage.PopUp_link = popup;
		menuPage.Human_link = human;
		menuPage.areas = new GameObject[] { Block(menu, 0, 420, 800, 480) };
		menuPage.Go = Button(menu, "Go", At(400, 170));
		menuPage.High = Button(menu, "High", At(400, 240));
		menuPage.More = Button(menu, "More", At(330, 310));
		menuPage.Rank = Button(menu, "Rank", At(470, 310));
		menuPage.FeedBackBtn = Button(menu, "FeedBack", At(690, 100), 80);
		menuPage.FaceBookBtn = Button(menu, "FaceBook", At(770, 100), 60);

		GameObject main = Prefab("MainPage");
		MainPage mainPage = main.AddComponent<MainPage>();
		mainPage.PopUp_link = popup;
		mainPage.Human_link = human;
		// With no parent the pause button is a prefab of its own, so it cannot be tapped until a
		// clone is placed.
		mainPage.Gamepause_link = Button(null, "Pause", Vector3.zero, 50, 50);
		mainPage.record_link = Component<newRecord>(Art("NewRecord"));
		GameScore score = Component<GameScore>(Prefab("GameScore"));
		score.Num = Child(score.gameObject, "Num", Vector3.zero).AddComponent<GameScoreScript>();
		score.Num.num = num;
		score.Num.Name = "ScoreNum";
		score.Num.wei = 6;
		mainPage.GameScore_link = score;
		Pausewin pause = Component<Pausewin>(Prefab("Pausewin"));
		// Physics2D.Raycast prefers the box with the lowest z, so this full-screen box at local z
		// -1 is hit before boxes one unit further back under the same point.
		pause.Black = Button(pause.gameObject, "Black", new Vector3(0, 0, -1), 800, 480);
		pause.PauseTxt = Child(pause.gameObject, "PauseTxt", new Vector3(0, 0, -1)).AddComponent<BaseSpriteAnim>();
		mainPage.Pausewin_link = pause;
		mainPage.fields = new Field[24];
		for(int i = 0; i < 24; i++) {
			mainPage.fields[i] = Field(i);
		}

		GameObject over = Prefab("OverPage");
		OverPage overPage = over.AddComponent<OverPage>();
		overPage.PopUp_link = popup;
		overPage.Human_link = human;
		overPage.areas = new GameObject[] { Block(over, 0, 420, 800, 480) };
		overPage.Play = Button(over, "Play", At(400, 170));
		overPage.Menu = Button(over, "Menu", At(400, 240));
		overPage.More = Button(over, "More", At(330, 310));
		overPage.Rank = Button(over, "Rank", At(470, 310));
		overPage.FeedBackBtn = Button(over, "FeedBack", At(690, 100), 80);
		overPage.FaceBookBtn = Button(over, "FaceBook", At(770, 100), 60);

		GameObject high = Prefab("HighPage");
		HighPage highPage = high.AddComponent<HighPage>();
		highPage.PopUp_link = popup;
		highPage.Human_link = human;
		highPage.areas = new GameObject[] { Block(high, 0, 420, 800, 480) };
		highPage.Play = Button(high, "Play", At(330, 290));
		highPage.Menu = Button(high, "Menu", At(470, 290));
		highPage.More = Button(high, "More", At(330, 360));
		highPage.Rank = Button(high, "Rank", At(470, 360));
		highPage.HighNum = Child(high, "HighNum", At(400, 200)).AddComponent<GameScoreScript>();
		highPage.HighNum.num = num;
		highPage.HighNum.Name = "ScoreNum";
		highPage.HighNum.wei = 6;

		// All four pages are prefabs, so none of them runs until a clone is made from this array.
		game.Pages = new GameObject[] { menu, main, over, high };
	}

	// a field is 800 wide around its place: a rooftop at its left, then a gap, and blocks overhead
	static Field Field(int i) {
		GameObject go = Prefab("Field" + i);
		Field field = go.AddComponent<Field>();
		List<GameObject> areas = new List<GameObject>();
		// The roof's top lies between 360 and 439: i = 1 gives 360 + 53 % 80 = 413, and i = 2
		// gives 360 + 106 % 80 = 386.
		float roof = 360 + (i * 53) % 80;
		// Field 0 gets a 560-wide roof, the others 300 to 559 (i = 1 gives 337), and the rest of
		// the 800 stays open.
		float width = i == 0 ? 560 : 300 + (i * 37) % 260;
		areas.Add(Block(go, 0, roof, width, 480));
		float ceiling = 120 + (i * 29) % 40;
		for(int b = 0; b < 4; b++) {
			// Four blocks 180 wide and 60 tall with 20-pixel gaps, their left edges at 10, 210,
			// 410 and 610; for i = 0 they span rows 60 to 120.
			areas.Add(Block(go, b * 200 + 10, ceiling - 60, b * 200 + 190, ceiling));
		}
		field.areas = areas.ToArray();
		return field;
	}
}
