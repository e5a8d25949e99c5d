/*
 * Checks the idle animations of the menu and level screens, and that the background tiles, clouds
 * and water strip keep pace with the scrolling camera.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

public class SceneryTests : Launch
{
	[Fact]
	public void MenuButtonsWobbleBubblesDriftAndLevelBoxesAndDropsCycle()
	{
		ToMenu();
		string[] buttons = { "Start", "Guide", "Score" };
		float bubble = At("Bubble1").x;
		// Any rotation, or any scale other than 1, on one of the three buttons counts as a wobble.
		Assert.True(Within(300, () => buttons.Any(b => Find(b).transform.localEulerAngles.z != 0 || Find(b).transform.localScale.x != 1)));
		Assert.True(Within(150, () => new[] { "Bubble", "b" }.Contains(Host.State(Find("Bubble1").GetComponent<Animator>()))));
		Assert.NotEqual(bubble, At("Bubble1").x);

		Run("tap Start");
		Assert.Equal(-2.41f, At("Prev").x, 2);
		Assert.Equal(2.41f, At("Next").x, 2);
		// These waits run one after another, so the box must first grow, then rise, then shrink.
		Assert.True(Within(300, () => Find("Box1").transform.localScale.x > 1.5f));
		Assert.True(Within(300, () => Find("Box1").transform.localPosition.y > 2));
		Assert.True(Within(300, () => Find("Box1").transform.localScale.x < 1));
		Assert.True(Within(200, () => Host.State(Find("Drop").GetComponent<Animator>()) == "fball"));
		Assert.True(Within(500, () => At("Drop").y == 10));
	}

	[Fact]
	public void BackgroundCloudsAndWaterFollowTheCamera()
	{
		Play(1);
		float water = At("WaterStrip").x;
		Run("hold right 400");
		float camera = Camera.main.transform.position.x;
		float[] tiles = { At("BG01").x, At("BG02").x }, clouds = { At("Cloud01").x, At("Cloud02").x };
		Assert.True(tiles.Max() > camera && tiles.Min() < camera);
		// The two background tiles sit 6 apart and straddle the camera after the long scroll.
		Assert.Equal(6, tiles.Max() - tiles.Min(), 3);
		Assert.True(clouds.Max() > camera && clouds.Min() < camera);
		Assert.True(At("WaterStrip").x > water);
	}
}
