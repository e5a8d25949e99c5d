// Stand-in for the sign-in and leaderboard plug-in (GooglePlayGames), a service not rebuilt: it
// prints what a player would be shown.
using System;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		public static void Activate() { Console.WriteLine("[PlayGames] activated"); }

		public void ShowLeaderboardUI(string leaderboardId) { Console.WriteLine("[PlayGames] leaderboard " + leaderboardId + " shown"); }
	}
}
