using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the host does, on saved prefs of its own, and runs typed commands.
static class Game {
	static int _run;

	public static void Open(int scene, params string[] prefs) {
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "prefs-" + Environment.ProcessId + "-" + _run++ + ".txt"));
		foreach (string p in prefs) PlayerPrefs.SetInt(p.Split('=')[0], int.Parse(p.Split('=')[1]));
		Restart(scene);
	}

	// The same saved prefs, a new start.
	public static void Restart(int scene) {
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		Player.quit = false;
		// Nothing is held or touched at a start.
		foreach (string button in new[] { "Jump", "Brake", "Boom", "Turn", "Create" }) CnControls.CnInputManager.Release(button);
		Input.touches = new Touch[0];
		Player.build = Scenes.Build;
		Run("load " + scene);
	}

	// What the commands printed.
	public static string Run(params string[] lines) {
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try { foreach (string line in lines) Host.Run(line); } finally { Console.SetOut(console); }
		return output.ToString();
	}

	public static T Get<T>(string name) { return Host.Find(name).GetComponent<T>(); }

	public static bool Shown(string name) {
		try { return Host.Find(name) != null; } catch (ArgumentException) { return false; }
	}
}
