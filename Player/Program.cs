// The start: does for this game what the Unity player does, and no more. It builds the scene,
// runs the frames (1/60 s each), feeds the taps and prints one status line after each command.
//   dotnet run --project Player -- [--iphone] [--data DIR] [--server URL]
// commands, one a line: wait S | tap X Y | focus off | focus on | quit
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program {
	static int Main(string[] args) {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string data = "PlayerData/";
		string server = "http://127.0.0.1/";
		for(int i = 0; i < args.Length; i++) {
			if(args[i] == "--iphone") {
				GameData.Platform = GameConfig.IPHONE;
				Application.platform = RuntimePlatform.IPhonePlayer;
			} else if(args[i] == "--data" && i + 1 < args.Length) {
				data = args[++i];
			} else if(args[i] == "--server" && i + 1 < args.Length) {
				server = args[++i];
			} else {
				Console.Error.WriteLine("usage: Player [--iphone] [--data DIR] [--server URL]");
				return 2;
			}
		}
		Application.persistentDataPath = data.TrimEnd('/');
		PlayerPrefs.SetString("ServerHost", server);
		// the studio's image host is served by the same stand-in, on the port the code adds to ServerHost
		GameData.ImageServiceHost = server.TrimEnd('/') + ":7538/";
		Scene.Build();

		string line;
		while((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0) {
				continue;
			}
			if(words[0] == "quit") {
				break;
			}
			if(!Run(words)) {
				Console.WriteLine("unknown command: " + line.Trim() + " (wait S, tap X Y, focus off|on, quit)");
				continue;
			}
			Console.WriteLine(Status());
		}
		Engine.Quit();
		Console.WriteLine(Status());
		return 0;
	}

	static bool Run(string[] words) {
		float a = 0, b = 0;
		if(words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out a) && a >= 0) {
			for(int i = (int)Math.Round(a * 60); i > 0; i--) {
				Engine.Frame();
			}
		} else if(words[0] == "tap" && words.Length == 3 && float.TryParse(words[1], out a) && float.TryParse(words[2], out b)) {
			Engine.Press(new Vector3(a, Screen.height - b, 0));
			Engine.Frame();
			Engine.Release();
			Engine.Frame();
		} else if(words[0] == "focus" && words.Length == 2 && (words[1] == "on" || words[1] == "off")) {
			Engine.Focus(words[1] == "on");
		} else {
			return false;
		}
		return true;
	}

	// t=3.50 page=MainPage hero=212,398 score=35 windows=0 buttons=Pause@30,28
	static string Status() {
		Camera camera = Camera.main;
		string page = "none", hero = "none", score = "none";
		PageInterface shown = Engine.FindObjects<PageInterface>().OrderBy(p => Math.Abs(p.transform.position.x - camera.transform.position.x)).FirstOrDefault();
		if(Engine.FindObjects<Transform>().Any(t => t.name.StartsWith("LockView"))) {
			page = "locked";
		} else if(shown != null) {
			page = shown.GetType().Name;
		}
		foreach(Human human in Engine.FindObjects<Human>()) {
			Vector2 head = human.GetHumanPos();
			hero = Point(camera, new Vector3(CoordinateSystem.FlashXToUnityX(head.x) / 100f, CoordinateSystem.FlashYToUnityY(head.y) / 100f, 0));
		}
		foreach(GameScoreScript display in Engine.FindObjects<GameScoreScript>()) {
			score = Shown(display) ?? score;
		}
		List<string> buttons = new List<string>();
		foreach(GameButton button in Engine.FindObjects<GameButton>()) {
			BoxCollider2D box = button.GetComponent<BoxCollider2D>();
			Vector3 p = camera.WorldToScreenPoint(button.transform.position);
			if(box != null && Engine.IsLive(box) && p.x >= 0 && p.x <= 800 && p.y >= 0 && p.y <= 480
				&& Physics2D.Raycast(button.transform.position, Vector2.zero).collider == box) {
				buttons.Add(Label(button) + "@" + Point(camera, button.transform.position));
			}
		}
		return "t=" + Time.time.ToString("F2") + " page=" + page + " hero=" + hero + " score=" + score
			+ " windows=" + Engine.FindObjects<WindowsBase>().Count + " buttons=" + string.Join(" ", buttons);
	}

	static string Point(Camera camera, Vector3 world) {
		Vector3 p = camera.WorldToScreenPoint(world);
		return (int)Math.Round(p.x) + "," + (int)Math.Round(Screen.height - p.y);
	}

	// the number the digits show: each visible digit is the one of its ten not moved away
	static string Shown(GameScoreScript display) {
		int value = 0, place = 1;
		bool any = false;
		foreach(Transform child in display.transform) {
			Num num = child.GetComponent<Num>();
			if(num == null) {
				continue;
			}
			if(num.visible) {
				for(int d = 0; d < child.childCount; d++) {
					if(child.GetChild(d).position.y < 500) {
						value += d * place;
						any = true;
					}
				}
			}
			place *= 10;
		}
		return any ? value.ToString() : null;
	}

	// a pop-up's button is named by the title drawn on it
	static string Label(GameButton button) {
		Transform part = button.transform.parent;
		if(part != null && (part.GetComponent<wincenterbutton>() != null || part.GetComponent<winButtomButton>() != null)) {
			foreach(Transform child in part) {
				if(child != button.transform) {
					return child.name.Replace("(Clone)", "");
				}
			}
		}
		return button.name.Replace("(Clone)", "");
	}
}
