using UnityEngine;

/// <summary>
/// The character shop: hides the remove-ad button once ads are removed and offers videos for the
/// characters the player cannot pay for.
/// </summary>
public class PurchaseSceneManager : MonoBehaviour {

	public static PurchaseSceneManager instance;

	public GameObject removeAdButton;

	void Awake () {
		instance = instance == null ? this : instance;
	}

	void Start () {
		CheckToHideRemoveAdButton();

		for (int i = 0; i < PurchaseManager.instance.playerData.Length; i++) {
			PurchaseManager.instance.playerData[i].CheckToShowWatchAd();
		}
	}

	public void CheckToHideRemoveAdButton () {
		if (IStore.IsPurchased(IStoreIDS.REMOVE_AD)) {
			removeAdButton.SetActive(false);
		}
	}
}
