// Stand-in for the ad networks: Google Mobile Ads interstitials and Unity Ads videos. No ad network is reached, so
// nothing is ever filled unless a test's own call fills it; then Show raises OnAdClosed / calls the result callback
// with the result the test chose.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class InterstitialAd
	{
		/// <summary> Set only by a test: loads from now on are filled. </summary>
		public static bool fillForTest;
		bool loaded;

		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request) => loaded = fillForTest;
		public bool IsLoaded() => loaded;
		public void Destroy() => loaded = false;

		public void Show()
		{
			if(!loaded)
				return;
			Debug.Log("Interstitial shown");
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary> Set only by a test: a video is ready and ends with this result. </summary>
		public static ShowResult? resultForTest;

		public static bool IsReady(string placementId) => resultForTest.HasValue;

		public static void Show(string placementId, ShowOptions options)
		{
			if(resultForTest.HasValue)
				options.resultCallback?.Invoke(resultForTest.Value);
		}
	}
}
