using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test is a fresh launch of the scene the start loads, with its own PlayerPrefs
/// file; what the game and the stand-ins print is kept in Output.</summary>
public abstract class Launch : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly string prefs = Path.GetTempFileName();

	protected Launch()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		Environment.SetEnvironmentVariable("WWW_HOST", "127.0.0.1:9");
		Console.SetOut(output);
		Host.Reset(true);
		GameScene.Build();
	}

	/// <summary>The game quits and starts again, keeping what it saved.</summary>
	protected static void Relaunch()
	{
		Host.Quit();
		Host.Reset(false);
		GameScene.Build();
	}

	protected string Output { get { return output.ToString(); } }

	/// <summary>A later launch, past the story (and the tutorial unless told), on the menu.</summary>
	protected static void ToMenu(bool tutorialDone = true)
	{
		PlayerPrefs.SetInt("Story", 1);
		PlayerPrefs.SetInt("Tutorial", tutorialDone ? 1 : 0);
		Relaunch();
		Run("wait 1");
	}

	/// <summary>From the menu, taps Start and the tile of a stage on the first page.</summary>
	protected static void Play(int stage)
	{
		ToMenu();
		Run("tap Start", "tap " + stage);
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands) Commands.Run(command);
	}

	/// <summary>Runs frames until it happens, at most the given number.</summary>
	protected static bool Within(int frames, Func<bool> happened)
	{
		for (int i = 0; i < frames; i++, Run("wait 1"))
			if (happened()) return true;
		return false;
	}

	/// <summary>How often the line was printed.</summary>
	protected static int Count(string text, string line) { return Regex.Matches(text, Regex.Escape(line)).Count; }

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static bool Shown(string name) { return GameObject.Find(name) != null; }

	protected static string SpriteOf(string name) { return Find(name).GetComponent<SpriteRenderer>().sprite.name; }

	protected static Color ColorOf(string name) { return Find(name).GetComponent<SpriteRenderer>().color; }

	protected static string TextOf(string name) { return Find(name).GetComponent<TextMesh>().text; }

	protected static Vector3 At(string name) { return Find(name).transform.position; }

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}
}
