using System;
using UnityApp.Ads;
using UnityEngine;

/// <summary>
/// Decides which ads are due and shows them through AdManager. It sits on the object kept across
/// scenes, so its pending flags outlive a scene load.
/// </summary>
public class AdExpert : MonoBehaviour {

	public static AdExpert instance;

	public static string gameName = "Game - ";
	public static bool debug = false;

	public static bool isVideoAdPending;
	public static bool IsInterstitialAdPending;
	public static bool IsPeriodicVideoRevivalPending;

	void Awake () {
		instance = instance == null ? this : instance;
	}

	void OnEnable () {
		GameManager.OnGameOver += OnGameOver;
	}

	void OnDisable () {
		GameManager.OnGameOver -= OnGameOver;
	}

	void OnGameOver () {
		// An interstitial is due after each run unless the no-ads item is owned.
		IsInterstitialAdPending = !IStore.IsPurchased(IStoreIDS.REMOVE_AD);
	}

	public bool IsVideoAvailable () {
		return AdManager.IsAvailableRewardVideo();
	}

	public void ShowVideoAd (Action<bool> callback) {
		isVideoAdPending = false;
		AdManager.ShowRewardVideo(callback);
	}

	public bool IsInterstitialAvailable () {
		return AdManager.IsAvailableInterstitial();
	}

	public void ShowInterstitialAd () {
		IsInterstitialAdPending = false;
		AdManager.ShowInterstitial();
	}

	/// <summary>
	/// After a refused revival the menu offers one by video, when a video is there to show.
	/// </summary>
	public void CheckToOfferPeriodicRevival () {
		if (IsVideoAvailable()) {
			IsPeriodicVideoRevivalPending = true;
		}
	}

	public static void CheckToRemoveAd () {
		if (IStore.IsPurchased(IStoreIDS.REMOVE_AD)) {
			AdManager.RemoveAd(true);
			AdManager.HideBanner();
		}
	}
}
