// Stand-in for the ad plug-in's API (GoogleMobileAds.Api), the ad service not rebuilt: a banner and
// a full-screen ad that load at once, and print one line for each thing a player would see.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		/// <summary>A loaded banner shows at once, as the plug-in's does.</summary>
		public void LoadAd(AdRequest request) { Show(); }
		public void Show() { Console.WriteLine("[Ads] banner shown"); }
		public void Hide() { Console.WriteLine("[Ads] banner hidden"); }
	}

	public class InterstitialAd
	{
		bool loaded;
		public event EventHandler<EventArgs> AdLoaded;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Console.WriteLine("[Ads] full-screen ad loaded");
			AdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() { return loaded; }
		public void Show() { Console.WriteLine("[Ads] full-screen ad shown"); }
		public void Destroy() { loaded = false; }
	}
}
