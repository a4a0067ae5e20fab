/*
 * Runs the built Player as a child process with stdin and stdout redirected, one command at a
 * time, and keeps every line it prints. A PlayerRun owns one temporary data folder for its whole
 * life: Start may be called again on it, each launch clearing Lines but keeping the saved prefs,
 * and each Start needs a Quit to end that process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

// starts the Player the way a user does, types commands and keeps what it prints
public class PlayerRun {
	public readonly string Data = Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N"));
	public List<string> Lines = new List<string>();
	Process player;

	/// <summary>
	/// Throws when no launch and no Settings call has written the file yet.
	/// </summary>
	public string Prefs { get { return File.ReadAllText(Path.Combine(Data, "PlayerPrefs.json")); } }

	/// <summary>
	/// Presets the prefs before the first launch, as if an earlier run had saved them.
	/// </summary>
	public void Settings(string json) {
		Directory.CreateDirectory(Data);
		File.WriteAllText(Path.Combine(Data, "PlayerPrefs.json"), json);
	}

	public void Start(string options = "") {
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll") + " --data " + Data + " " + options) {
			RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
		};
		Lines = new List<string>();
		player = Process.Start(start);
	}

	// one command: what the game printed, then the status line
	public string Do(string command) {
		player.StandardInput.WriteLine(command);
		string line;
		while((line = player.StandardOutput.ReadLine()) != null) {
			Lines.Add(line);
			// Stops at the line the Player prints after each command; returns it, or null when the
			// output has ended.
			if(line.StartsWith("t=") || line.StartsWith("unknown command")) {
				break;
			}
		}
		return line;
	}

	public List<string> Quit() {
		player.StandardInput.WriteLine("quit");
		// After quit the Player prints a last status and exits, so everything left is read to the
		// end.
		Lines.AddRange(player.StandardOutput.ReadToEnd().Split('\n').Where(l => l.Length > 0));
		player.WaitForExit();
		return Lines;
	}

	public List<string> Run(string options, params string[] commands) {
		Start(options);
		foreach(string command in commands) {
			Do(command);
		}
		return Quit();
	}

	public List<string> Status { get { return Lines.Where(l => l.StartsWith("t=")).ToList(); } }

	public static string Field(string status, string name) {
		return Regex.Match(status, name + "=(\\S*)").Groups[1].Value;
	}

	public static int Score(string status) {
		return int.Parse(Field(status, "score"));
	}

	// the screen point of a button the status line lists, as tap arguments
	public static string Tap(string status, string button) {
		// A space or = must come before the name, so it cannot match the tail of a longer name.
		Match m = Regex.Match(status, "[ =]" + button + "@(\\d+),(\\d+)");
		return m.Success ? "tap " + m.Groups[1].Value + " " + m.Groups[2].Value : null;
	}
}
