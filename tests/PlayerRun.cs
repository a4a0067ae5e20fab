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

	public string Prefs { get { return File.ReadAllText(Path.Combine(Data, "PlayerPrefs.json")); } }

	public List<string> Run(string options, params string[] commands) {
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll") + " --data " + Data + " " + options) {
			RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
		};
		using(Process player = Process.Start(start)) {
			player.StandardInput.Write(string.Join("\n", commands) + "\n");
			player.StandardInput.Close();
			Lines = player.StandardOutput.ReadToEnd().Split('\n').Select(l => l.TrimEnd('\r')).ToList();
			player.WaitForExit();
		}
		return Lines;
	}

	public List<string> Status { get { return Lines.Where(l => l.StartsWith("t=")).ToList(); } }

	public static string Field(string status, string name) {
		return Regex.Match(status, name + "=(\\S*)").Groups[1].Value;
	}

	public static int Score(string status) {
		return int.Parse(Field(status, "score"));
	}
}
