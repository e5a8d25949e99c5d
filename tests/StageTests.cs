/*
 * Plays stages through held arrows, taps and keys, and checks the ball's movement, gem pickup,
 * goal targets, losing and completing, saved progress, reported scores and achievements, pausing,
 * the first-play tutorial and the progress wipe.
 */
using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

public class StageTests : Launch
{
	[Fact]
	public void TheBallBouncesRollsAndCollectsGemsWhileTheViewScrolls()
	{
		Play(1);
		Run("wait 1");
		Assert.Equal("STAGE 01", TextOf("StageLabel"));
		Assert.Equal(At("flag").x, At("Player").x, 3);
		Assert.Equal("/ 8", TextOf("HighScore"));
		// Only Mouse and Water among RandObject's children are active at the start of stage 1.
		Assert.Equal(new[] { "Mouse", "Water" }, Host.Children(Find("RandObject").transform).Where(t => t.gameObject.activeSelf).Select(t => t.name).OrderBy(n => n));
		float camera = Camera.main.transform.position.x, spikes = At("Spikes").x, board = At("ScoreBoard").x, water = At("Water").y, mouse = At("Mouse").x;

		Run("hold right 100");
		Assert.Equal(4f, At("Player").x, 2);
		Assert.True(At("Player").y > -1.75f);
		float moved = Camera.main.transform.position.x - camera;
		Assert.True(moved > 3.9f);
		// Spikes and the score board move by exactly the camera's shift, so they stay fixed on
		// screen.
		Assert.Equal(spikes + moved, At("Spikes").x, 2);
		Assert.Equal(board + moved, At("ScoreBoard").x, 2);
		// A collected gem is destroyed, so Find returns null; the four missing gems must match the
		// shown score.
		int gems = Enumerable.Range(1, 19).Count(i => Find("dim" + i) == null);
		Assert.Equal(4, gems);
		Assert.Equal("4", TextOf("CurrentScore"));
		Assert.True(At("Water").y == water && At("Mouse").x == mouse);

		// Moving the camera straight to x 20 sets off the water drop and the mouse run that the
		// earlier scroll did not.
		Camera.main.transform.position = new Vector3(20, 0, -10);
		Run("wait 5");
		Assert.True(At("Water").y < water && At("Mouse").x < mouse);
	}

	[Fact]
	public void WallsStopTheBallAndArrowKeysSteerIt()
	{
		Play(1);
		Transform player = Find("Player").transform;
		player.position = new Vector3(11.56f, -1.5f);
		// From 11.56 a wall blocks the right key, while one left press moves the ball 0.04 to
		// 11.52.
		Run("key RightArrow");
		Assert.Equal(11.56f, player.position.x, 3);
		Run("key LeftArrow");
		Assert.Equal(11.52f, player.position.x, 3);
	}

	[Fact]
	public void ReachingEachGoalUnlocksAStarAndMovesTheGoalOn()
	{
		Play(1);
		Run("hold right 230", "wait 30");
		// The target reads 8, then 12 after the first goal and 19 after the second, each goal
		// lighting the next unlock.
		Assert.InRange(int.Parse(TextOf("CurrentScore")), 8, 11);
		Assert.Equal("/ 12", TextOf("HighScore"));
		Assert.Equal(Color.white, ColorOf("Unlock1"));
		Assert.Equal(Vector3.one, Find("Unlock1").transform.localScale);
		Assert.Equal(Color.black, ColorOf("Unlock2"));
		Run("hold right 300");
		Assert.Equal("/ 19", TextOf("HighScore"));
		Assert.Equal(Color.white, ColorOf("Unlock2"));
	}

	[Fact]
	public void FallingOrAHazardShowsOverWithRetryAndNoStars()
	{
		Play(1);
		Run("hold right 120");
		Animator ball = Find("Ball").GetComponent<Animator>();
		// The ball's animator state stays empty until the hit; the test waits at most 100 frames
		// for it.
		for (int frame = 0; frame < 100 && Host.State(ball) == ""; frame++) Run("wait 1");
		Assert.Equal("state=1", Host.State(ball));
		Assert.Contains("Spike", Host.Playing(Find("Sound")));
		// The result panel appears between 48 and 50 frames after the hit.
		Run("wait 48");
		Assert.False(Shown("GameOver"));
		Run("wait 2");
		Assert.Equal("Over", SpriteOf("Title"));

		// A second loss after Retry still shows the over panel, with Retry greyed out and no
		// stars.
		Run("tap Retry", "hold left 100", "wait 10");
		Assert.False(Shown("Player"));
		Assert.Equal("Over", SpriteOf("Title"));
		Assert.Equal("RetryOff", SpriteOf("Retry"));
		Assert.True(Shown("LostSign") && Shown("Menu"));
		Assert.False(Shown("Star1"));
		Assert.Contains("Lose", Host.Playing(Find("Sound")));
	}

	[Fact]
	public void ThePortalCompletesTheStageWithStarsTheNextUnlockedAndTheScoreReported()
	{
		Play(1);
		Run("hold right 520");
		Assert.False(Shown("GameOver"));
		Run("wait 50");
		Assert.Equal("Complete", SpriteOf("Title"));
		Assert.Equal("NextOff", SpriteOf("Retry"));
		Assert.False(Shown("LostSign"));
		Assert.All(new[] { "Star1", "Star2", "Star3" }, star => Assert.Equal(Color.white, ColorOf(star)));
		// Three stars store 4 for stage 1, and the next stage is unlocked with 1.
		Assert.Equal(4, PlayerPrefs.GetInt("1"));
		Assert.Equal(1, PlayerPrefs.GetInt("2"));
		Assert.Contains("[Social] score 25 to LEADERBOARD_ID", Output);
	}

	[Fact]
	public void TheBestResultIsKeptAndAnUnlockedStageKeepsItsStars()
	{
		PlayerPrefs.SetInt("1", 4);
		PlayerPrefs.SetInt("2", 3);
		Play(1);
		// Hiding twelve gems keeps the ball from collecting them, so this run earns no star and
		// must not lower either saved value.
		for (int i = 1; i <= 12; i++) Find("dim" + i).SetActive(false);
		Run("hold right 600");
		Assert.Equal(Color.black, ColorOf("Star1"));
		Assert.Equal(4, PlayerPrefs.GetInt("1"));
		Assert.Equal(3, PlayerPrefs.GetInt("2"));
	}

	[Fact]
	public void AfterTheLastStageThereIsNoNextAndRetryComesBack()
	{
		PlayerPrefs.SetInt("18", 1);
		ToMenu();
		Run("tap Start", "tap Next", "wait 60", "tap 18");
		Assert.Equal("STAGE 18", TextOf("StageLabel"));
		Run("hold right 600");
		Assert.Equal("Complete", SpriteOf("Title"));
		// Stage 18 has no next stage, so the result panel hides Retry; a later loss brings it
		// back.
		Assert.False(Shown("Retry"));
		Run("tap Menu", "tap Start", "tap 1", "hold left 100", "wait 10");
		Assert.Equal("Over", SpriteOf("Title"));
		Assert.True(Shown("Retry"));
	}

	[Fact]
	public void EachAchievementIsReportedOnce()
	{
		for (int i = 1; i <= 16; i++) PlayerPrefs.SetInt(i.ToString(), 4);
		PlayerPrefs.SetInt("17", 1);
		ToMenu();
		Run("tap Start", "tap Next", "wait 60", "tap 17", "hold right 600", "tap Menu");
		// The trailing space matches this achievement with any progress value.
		Assert.Equal(0, Count(Output, "achievement ACHIEVEMENT_ID_STAGE_2 "));
		for (int round = 0; round < 2; round++)
		{
			Run("tap Start", "tap Next", "wait 60", "tap 18", "hold right 600", "tap Menu");
		}
		// Two completions of stage 18 must still report each achievement at 100 only once.
		for (int i = 1; i <= 5; i++)
			Assert.Equal(1, Count(Output, "achievement ACHIEVEMENT_ID_STAGE_" + i + " 100"));
		Assert.Contains("[Social] score 360 to LEADERBOARD_ID", Output);
	}

	[Fact]
	public void ResultButtonsReplayAdvanceOrLeave()
	{
		Play(1);
		Run("hold right 600", "tap Retry");
		// After a win, the Retry button moves on to stage 2.
		Assert.Equal("STAGE 02", TextOf("StageLabel"));
		Run("hold left 100", "wait 10", "key Space");
		Assert.False(Shown("GameOver"));
		Assert.True(Shown("Player"));
		Run("hold left 100", "wait 10", "tap Retry");
		Assert.Equal("STAGE 02", TextOf("StageLabel"));
		Assert.True(Shown("Player"));
		Run("hold left 100", "wait 10", "tap Menu");
		Assert.True(Shown("MenuScreen"));
		Assert.False(Shown("MainGame"));
		Run("tap Start", "tap 2", "hold left 100", "wait 10", "key Escape");
		Assert.True(Shown("MenuScreen"));
		Assert.False(Shown("MainGame"));
	}

	[Fact]
	public void EscapePausesAndResumes()
	{
		Play(1);
		Run("key Escape");
		float x = Camera.main.transform.position.x;
		Run("wait 20");
		Assert.True(Shown("Pause"));
		Assert.Equal(x, Camera.main.transform.position.x);
		Run("key Escape", "wait 20");
		Assert.False(Shown("Pause"));
		Assert.True(Camera.main.transform.position.x > x);
	}

	[Fact]
	public void TheFirstPlayTeachesMovesAndDangerThenResumes()
	{
		ToMenu(tutorialDone: false);
		// With Tutorial at 0, the first stage pauses on the first lesson within 30 frames and
		// Escape does not end it; holds and taps advance the lessons.
		Run("tap Start", "tap 1", "wait 30");
		Assert.True(Shown("Pause") && Shown("Text1") && Shown("RightHand"));
		Run("key Escape");
		Assert.True(Shown("Pause"));
		Run("hold right 40");
		Assert.True(Shown("Text2") && Shown("LeftHand"));
		Run("hold left 40", "wait 120");
		Assert.True(Shown("Text3") && Shown("Tagg") && Shown("Water"));
		Run("tap 360 640", "wait 100");
		Assert.True(Shown("Text4") && Shown("End"));
		Assert.Equal(At("End"), Find("GameTutorial").transform.Find("Ball").position);
		Run("tap 360 640");
		Assert.False(Shown("Pause"));
		// Finishing the last lesson saves Tutorial as 1 and unpauses play.
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
		Run("hold right 50");
		Assert.True(At("Player").x > 1.5f);
	}

	[Fact]
	public void DWipesAllProgress()
	{
		PlayerPrefs.SetInt("2", 4);
		Play(1);
		// The D key resets the stage 1 and 2 keys and the Story flag to 0.
		Run("key D");
		Assert.Equal(0, PlayerPrefs.GetInt("1"));
		Assert.Equal(0, PlayerPrefs.GetInt("2"));
		Assert.Equal(0, PlayerPrefs.GetInt("Story"));
	}
}
