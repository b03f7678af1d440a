/*
 * Shows ad work that AdExpert left pending when this scene starts, and controls a revival button.
 * OnEnable hides the button and subscribes to GameManager.OnGamePlay, which hides it again.
 * OnDisable removes that subscription.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class AdServer : MonoBehaviour
{

	public GameObject revivalButton;

	private string gameName = AdExpert.gameName;
	private bool debug = AdExpert.debug;

	private void OnEnable() {

		revivalButton.SetActive (false);

		GameManager.OnGamePlay += OnGamePlay;
	}

	private void OnDisable() {

		GameManager.OnGamePlay -= OnGamePlay;
	}

	private void OnGamePlay(){

		revivalButton.SetActive (false);
	}
	
	void Start () {

		// The flag is cleared before returning, so only one Start is skipped. The return also
		// leaves the revival button hidden.
		if (GlobalData.isRevivalScene) {

			GlobalData.isRevivalScene = false;
			return;
		}

		if (AdExpert.isVideoAdPending) {

			if (debug) {

				print (gameName + "AdServer - Video Ad Pending.. Showing Video Ad");
			}
			// If no ad is ready, the pending ad is not shown and is only logged when debug is on.
			if (AdExpert.instance.IsVideoAvailable ()) {

				AdExpert.instance.ShowVideoAd (null);

			}else {

				if (debug) {

					print (gameName + "AdServer - Error : No Video Available");
				}
			}
		}

		if (AdExpert.IsInterstitialAdPending) {

			if (debug) {

				print (gameName + "AdServer - Interstitial Ad Pending.. Showing Interstitial Ad");
			}

			if (AdExpert.instance.IsInterstitialAvailable ()) {

				AdExpert.instance.ShowInterstitialAd ();

			}else {

				if (debug) {

					print (gameName + "AdServer - Error : No Interstitial Available");
				}
			}
		}

		if (AdExpert.IsPeriodicVideoRevivalPending) {

			revivalButton.SetActive (true);
		}



	}


}
