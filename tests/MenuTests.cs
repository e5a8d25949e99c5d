using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

public class MenuTests : Launch
{
	[Fact]
	public void StartAndGuideOpenTheirScreensAndTheGuideLeadsBack()
	{
		ToMenu();
		Assert.Equal(5.625f / 5.6f, Find("startScreen").transform.localScale.x, 3);
		// Each of the three exits is tried in turn, reopening the guide every time.
		foreach (string back in new[] { "tap Gotit", "tap GuideText", "key Escape" })
		{
			Run("tap Guide");
			Assert.True(Shown("Tutorial") && Shown("GuideText"));
			Assert.False(Shown("MenuScreen"));
			Run(back);
			Assert.True(Shown("MenuScreen"));
			Assert.False(Shown("Tutorial"));
		}
		Run("tap Start");
		Assert.True(Shown("LevelScreen"));
		Assert.False(Shown("MenuScreen"));
	}

	[Fact]
	public void TheCentreButtonSlidesTheExtraButtonsOutAndBack()
	{
		ToMenu();
		// The centre button's position is where the hidden extra buttons rest, so the return trip
		// is checked against it.
		Vector3 centre = At("MenuHide");
		Run("tap MenuHide", "wait 40");
		Assert.Equal(new Vector3(-2, -3.2f), At("Rate"));
		Assert.True(Find("Rate").GetComponent<Collider2D>().enabled);
		Assert.Equal(180, Find("Arrow").transform.localEulerAngles.z, 3);
		Assert.Equal(1.28f, Find("Frame").transform.localPosition.y, 3);

		Run("tap MenuHide", "wait 40");
		Assert.Equal(centre.x, At("Rate").x, 3);
		Assert.Equal(centre.y, At("Rate").y, 3);
		Assert.False(Find("Rate").GetComponent<Collider2D>().enabled);
		Assert.Equal(0, Find("Arrow").transform.localEulerAngles.z, 3);
		Assert.Equal(-1.28f, Find("Frame").transform.localPosition.y, 3);
	}

	[Fact]
	public void ScoreShowsTheLeaderboardAndRateAndMoreOpenTheStore()
	{
		ToMenu();
		// While the extra buttons are hidden their colliders are off, so this tap prints nothing.
		Run("tap Rate");
		Assert.DoesNotContain("[Application] open", Output);
		// Score needs no slide, but Rate and More are reachable only after MenuHide and 40 frames.
		Run("tap Score", "tap MenuHide", "wait 40", "tap Rate", "tap More");
		Assert.Contains("[PlayGames] leaderboard LEADERBOARD_ID shown", Output);
		Assert.Contains("[Application] open market://details?id=com.zalretec.waterga", Output);
		Assert.Contains("[Application] open market://search?q=pub:ZalreTec", Output);
	}
}

public class SoundTests : Launch
{
	[Fact]
	public void TogglesSwapStopAndAreKeptForTheNextLaunch()
	{
		ToMenu();
		Assert.Contains("Menu", Host.Playing(Find("Music")));
		Run("tap Sound", "tap Music");
		Assert.Equal("SoundOff", SpriteOf("Sound"));
		Assert.Equal("MusicOff", SpriteOf("Music"));
		Assert.Empty(Host.Playing(Find("Music")));

		// PlayerPrefs live in this test's own temp file, so the toggles must survive the quit and
		// rebuild.
		Relaunch();
		Assert.Equal("SoundOff", SpriteOf("Sound"));
		Assert.Equal("MusicOff", SpriteOf("Music"));
		Assert.Empty(Host.Playing(Find("Music")));
		Run("tap Start", "tap 1");
		// With both off, neither source may start any clip during 100 frames of play.
		Assert.False(Within(100, () => Host.Playing(Find("Sound")).Any() || Host.Playing(Find("Music")).Any()));

		ToMenu();
		Run("tap Music");
		Assert.Contains("Menu", Host.Playing(Find("Music")));
	}

	[Fact]
	public void StagesPlayTheGameTrackAndEffectsOnlyWithSoundOn()
	{
		Play(1);
		Assert.Contains("Game", Host.Playing(Find("Music")));
		Assert.True(Within(100, () => Host.Playing(Find("Sound")).Contains("Hit")));
		Assert.Equal(Vector3.zero, Find("Sound").transform.localScale);
		Run("key Escape", "tap Sound");
		Assert.Equal("SoundOn", SpriteOf("Sound"));
	}
}
