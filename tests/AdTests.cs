/*
 * Plays the game through the Launch base class (Play, ToMenu, Relaunch and Run's scripted taps,
 * holds, waits and keys) and checks the log it prints and the saved PlayerPrefs. AdTests covers
 * the banner, the full-screen ad, NO_ADS and an offer redeemed through BatchPlugin. PromotionTests
 * starts a PromoServer that serves game lists for the length of each using block, then checks the
 * campaign grant, the result-screen promotion and the Escape panel on the menu.
 */
using Batch;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class AdTests : Launch
{
	/// <summary>
	/// Holding left and then waiting ends the round as a loss, which opens the result screen that
	/// the ad checks need.
	/// </summary>
	static void Lose() { Run("hold left 100", "wait 10"); }

	[Fact]
	public void ResultsShowTheBannerAndEveryTwelfthLoadsTheFullScreenAdThatTheNextShows()
	{
		// From 10, the second loss is the twelfth result: the test expects the count back at 0 and
		// the full-screen ad loaded but not shown, with the third loss showing it.
		PlayerPrefs.SetInt("counts", 10);
		Play(1);
		// Marks where this round's log begins, so the banner is counted for this result only.
		int start = Output.Length;
		Lose();
		Assert.Equal(1, Count(Output.Substring(start), "[Ads] banner shown"));
		Run("tap Retry");
		Assert.EndsWith("[Ads] banner hidden", Output.TrimEnd());
		Lose();
		Assert.Equal(0, PlayerPrefs.GetInt("counts"));
		Assert.Equal(1, Count(Output, "[Ads] full-screen ad loaded"));
		Assert.Equal(0, Count(Output, "[Ads] full-screen ad shown"));
		Run("tap Retry");
		Lose();
		Assert.Equal(1, Count(Output, "[Ads] full-screen ad shown"));
		Run("tap Menu", "tap Start");
		Assert.EndsWith("[Ads] banner hidden", Output.TrimEnd());
	}

	[Fact]
	public void NoAdsStopsEveryAd()
	{
		PlayerPrefs.SetInt("NO_ADS", 1);
		PlayerPrefs.SetInt("counts", 10);
		Play(1);
		for (int i = 0; i < 3; i++) Run("hold left 100", "wait 10", "tap Retry");
		// Only the log after the last sign-in line is searched, and nothing there may say "shown",
		// neither banner nor full-screen ad.
		Assert.DoesNotContain("shown", Output.Substring(Output.LastIndexOf("[Social] signed in")));
	}

	[Fact]
	public void AnOfferWithNoAdsGrantsItAndShowsItsMessage()
	{
		ToMenu();
		var offer = new Offer();
		offer.AdditionalParameters["reward_message"] = "No more ads!";
		offer.Features.Add(new Feature { Reference = "NO_ADS", Value = "1" });
		offer.Resources.Add(new Resource { Reference = "GEMS", Quantity = 5 });
		// Hands the offer straight to the ad controller's Unlock, so no server is needed.
		Find("AD_Controller").GetComponent<BatchPlugin>().Unlock.Redeem(offer);
		Assert.Equal(1, PlayerPrefs.GetInt("NO_ADS"));
		Text message = Find("Message").GetComponent<Text>();
		Assert.True(message.enabled);
		Assert.Equal("No more ads!", message.text);
		Assert.EndsWith("[Ads] banner hidden", Output.TrimEnd());
	}
}

public class PromotionTests : Launch
{
	const string Self = GameScene.GameId;

	[Fact]
	public void TheCampaignGrantsNoAdsToNewPlayersOrToAllAndATapHidesItsMessage()
	{
		using (new PromoServer().List("campain.txt", PromoServer.Game(Self, "yes", "yes", "Ads are off!")))
		{
			Relaunch();
			Assert.Equal(1, PlayerPrefs.GetInt("NO_ADS"));
			// After the first launch the player counts as old, so once NO_ADS is cleared a second
			// launch under the same campaign leaves it at 0.
			Assert.Equal(1, PlayerPrefs.GetInt("old"));
			Text message = Find("Message").GetComponent<Text>();
			Assert.True(message.enabled);
			Assert.Equal("Ads are off!", message.text);
			// A tap at the screen centre (720 x 1280) hides the message.
			Run("tap 360 640");
			Assert.False(message.enabled);

			PlayerPrefs.SetInt("NO_ADS", 0);
			Relaunch();
			Assert.Equal(0, PlayerPrefs.GetInt("NO_ADS"));
		}
		// Another game's entry comes first; only the entry with this game's id decides the grant
		// and the message.
		using (new PromoServer().List("campain.txt", PromoServer.Game("com.example.other", "yes", "no"), PromoServer.Game(Self, "yes", "no", "Still free")))
		{
			Relaunch();
			Assert.Equal(1, PlayerPrefs.GetInt("NO_ADS"));
			Assert.Equal("Still free", Find("Message").GetComponent<Text>().text);
		}
		PlayerPrefs.SetInt("NO_ADS", 0);
		// With "no" for both, nothing is granted and no message is shown.
		using (new PromoServer().List("campain.txt", PromoServer.Game(Self, "no", "no")))
		{
			Relaunch();
			Assert.Equal(0, PlayerPrefs.GetInt("NO_ADS"));
			Assert.False(Find("Message").GetComponent<Text>().enabled);
		}
	}

	static bool Promoting() { return Find("CrossPromote").GetComponent<CrossPromote>().ready; }

	[Fact]
	public void AResultScreenShowsTheFirstOtherAvailableGameUpToFiveTimes()
	{
		// seen is already at 5 and is skipped, as are this game and off (marked "no"), so next is
		// shown and its count goes 3, 4, 5. After the third loss, with next at its limit, no
		// promotion is ready and the "Lost" sign shows.
		PlayerPrefs.SetInt("com.example.seen", 5);
		PlayerPrefs.SetInt("com.example.next", 3);
		using (new PromoServer().List("data.txt", PromoServer.Game(Self), PromoServer.Game("com.example.off", "no"),
			PromoServer.Game("com.example.seen"), PromoServer.Game("com.example.next"), PromoServer.Game("com.example.last")).List("data3.txt"))
		{
			Play(1);
			int start = Output.Length;
			Run("hold left 100", "wait 10");
			Assert.True(Promoting());
			Assert.Equal(4, PlayerPrefs.GetInt("com.example.next"));
			Assert.DoesNotContain("full-screen", Output);
			Assert.DoesNotContain("[Application] open", Output);
			Run("tap 360 640");
			Assert.Contains("[Application] open market://details?id=com.example.next", Output);
			// A tap near the top right of the screen closes the promotion.
			Run("tap 612 1188");
			Assert.False(Shown("CrossPromote"));

			Run("tap Retry", "hold left 100", "wait 10");
			Assert.True(Shown("CrossPromote"));
			Assert.Equal(5, PlayerPrefs.GetInt("com.example.next"));
			Run("tap 612 1188", "tap Retry", "hold left 100", "wait 10");
			Assert.False(Promoting());
			Run("tap Retry", "hold left 100", "wait 10");
			Assert.Equal("Lost", SpriteOf("Sign"));
			Assert.DoesNotContain("Exception", Output.Substring(start));
		}
	}

	[Fact]
	public void NoListOrAnEmptyOneShowsNoPromotion()
	{
		using (new PromoServer().List("data.txt"))
		{
			Play(1);
			Run("hold left 100", "wait 10");
			Assert.False(Promoting());
		}
		// With no server running, no promotion is ready and the result title still reads "Over".
		Play(1);
		Run("hold left 100", "wait 10");
		Assert.False(Promoting());
		Assert.Equal("Over", SpriteOf("Title"));
	}

	[Fact]
	public void EscapeOnTheMenuShowsAnotherGameThenQuits()
	{
		using (new PromoServer().List("data3.txt", PromoServer.Game(Self), PromoServer.Game("com.example.off", "no"), PromoServer.Game("com.example.next")))
		{
			ToMenu();
			Assert.False(Shown("Panel"));
			Run("key Escape");
			Assert.True(Shown("Panel"));
			Assert.Equal("com.example.next title", Find("Title").GetComponent<Text>().text);
			Assert.Equal("com.example.next text", Find("Des").GetComponent<Text>().text);
			// Compared in world units: the icon sprite's size times its object's scale.
			Assert.Equal(new Vector2(1.5f, 1.5f), (Vector2)Find("ticon").GetComponent<SpriteRenderer>().bounds.size);
			Run("tap ticon", "tap download");
			// Tapping the icon and tapping download each open the store page, two opens in all.
			Assert.Equal(2, Count(Output, "open market://details?id=com.example.next"));
			Assert.False(Host.HasQuit);
			// A second Escape while the panel is up quits.
			Run("key Escape");
			Assert.True(Host.HasQuit);

			ToMenu();
			Run("key Escape", "tap exit");
			Assert.True(Host.HasQuit);
		}
		// With no list served, the first Escape quits at once.
		ToMenu();
		Run("key Escape");
		Assert.True(Host.HasQuit);
		Assert.DoesNotContain("Exception", Output);
	}
}
