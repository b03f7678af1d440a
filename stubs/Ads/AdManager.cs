// Stand-in for the ad network (UnityApp.Ads.AdManager): the network is not rebuilt. Test ads are
// always loaded; showing one prints it and completes at once; after RemoveAd(true) no interstitial
// or banner is shown. What was shown is kept in Shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityApp.Ads
{
	public static class AdManager
	{
		static bool removed;

		public static readonly List<string> Shown = new List<string>();

		public static void Initialize(GameObject host, bool removeAd, Action onInitialized)
		{
			removed = removeAd;
			Debug.Log("Ads: initialized");
			if (!removed) Show("banner");
			onInitialized?.Invoke();
		}

		public static void RemoveAd(bool remove) => removed = remove;
		public static void HideBanner() => Debug.Log("Ads: banner hidden");
		public static bool IsAvailableRewardVideo() => true;
		public static bool IsAvailableInterstitial() => !removed;

		public static void ShowInterstitial()
		{
			if (!removed) Show("interstitial");
		}

		public static void ShowRewardVideo(Action<bool> onFinished)
		{
			Show("video");
			onFinished?.Invoke(true);
		}

		static void Show(string ad)
		{
			Shown.Add(ad);
			Debug.Log("Ads: " + ad + " shown");
		}

		/// <summary>Forgets removal and what was shown (for the tests).</summary>
		public static void Reset()
		{
			removed = false;
			Shown.Clear();
		}
	}
}

namespace GoogleMobileAds.Api
{
	/// <summary>Stand-in for a native ad of the Google Mobile Ads SDK; only its type is used.</summary>
	public class CustomNativeTemplateAd { }
}
