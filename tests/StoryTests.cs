/*
 * Plays the intro on a first launch and checks that its panels fade in, that only a late tap opens
 * the menu, and that the saved Story flag skips the intro after a relaunch.
 */
using UnityEngine;
using Xunit;

public class StoryTests : Launch
{
	[Fact]
	public void IntroFadesInThenATapOpensTheMenuAndLaterLaunchesSkipIt()
	{
		Run("wait 150");
		Assert.True(Find("Panel1").GetComponent<SpriteRenderer>().color.a >= 1);
		Assert.True(Find("Panel2").GetComponent<SpriteRenderer>().color.a < 1);
		Run("tap 360 640", "wait 5");
		Assert.False(Shown("MenuScreen"));

		Run("wait 160", "tap 360 640", "wait 110");
		Assert.True(Shown("MenuScreen"));
		Assert.False(Shown("Story"));
		Assert.Equal(1, PlayerPrefs.GetInt("Story"));

		Relaunch();
		Assert.True(Shown("MenuScreen"));
		Assert.False(Shown("Story"));
	}
}
