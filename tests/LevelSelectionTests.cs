/*
 * Drives the level-selection screen through taps, frame waits and keys, and checks tile colours,
 * star children, map paging and the two ways back to the menu.
 */
using UnityEngine;
using Xunit;

public class LevelSelectionTests : Launch
{
	[Fact]
	public void TilesShowLocksAndStarsAndTheMapPages()
	{
		// A saved 3 for stage 2 is expected to show two stars; the completion tests store 4 for
		// three stars and 1 for a stage that is only unlocked.
		PlayerPrefs.SetInt("2", 3);
		ToMenu();
		Run("tap Start");
		Assert.Equal(Color.white, ColorOf("1"));
		Assert.Equal(Color.white, ColorOf("2"));
		Assert.Equal(Color.gray, ColorOf("3"));
		Transform tile = Find("2").transform;
		Assert.True(tile.Find("Star1").gameObject.activeSelf && tile.Find("Star2").gameObject.activeSelf);
		Assert.False(tile.Find("Star3").gameObject.activeSelf);
		Assert.False(Find("1").transform.Find("Star1").gameObject.activeSelf);
		Assert.Equal("18", Find("18").transform.Find("Label").GetComponent<TextMesh>().text);

		Run("tap Next", "wait 60");
		Assert.Equal(-10, At("Map").x, 3);
		Assert.Equal(1.52f, At("18").x, 3);
		Run("tap Prev", "wait 60");
		Assert.Equal(0, At("Map").x, 3);

		Run("tap Back");
		Assert.True(Shown("MenuScreen"));
		Assert.False(Shown("LevelScreen"));
		Run("tap Start", "key Escape");
		Assert.True(Shown("MenuScreen"));
		Assert.False(Shown("LevelScreen"));
	}

	[Fact]
	public void OnlyAnUnlockedTileStartsItsStage()
	{
		ToMenu();
		// Stage 3 has no saved value here, so its grey tile ignores the tap.
		Run("tap Start", "tap 3");
		Assert.True(Shown("LevelScreen"));
		Assert.False(Shown("MainGame"));
		Run("tap 1");
		Assert.False(Shown("LevelScreen"));
		Assert.Equal("STAGE 01", TextOf("StageLabel"));
	}
}
