// The start: does the engine's part for the game. It loads the scene, then reads one command a
// line from standard input (see Commands) and runs frames in between, as a phone would. The run
// ends at the end of input or when the game quits; PlayerPrefs are then saved.
using System;
using UnityStandIn;

static class Program
{
	static void Main()
	{
		Host.Reset(false);
		GameScene.Build();
		string line;
		while (!Host.HasQuit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			Commands.Run(line);
		}
		Host.Quit();
	}
}
