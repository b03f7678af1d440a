/*
 * Tracks which player character is owned and selected, using IStore for ownership and balance and
 * PlayerPrefs for the last selection. Awake builds playerData from purchaseableItems, Start
 * reselects the saved index, and store initialization grants char0 once. UnlockRandomUniquePlayer
 * buys a random unowned player, selects it and raises OnPlayerPurchased.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Soomla.Store;
using UnityEngine.UI;

public class PurchaseManager : MonoBehaviour {

    public static PurchaseManager instance;

	public const string KEY_LAST_PLAYER_ID 		= "keyLastPlayerId";
    public const string KEY_LAST_PLAYER_INDEX   = "keyLastPlayerIndex";
	public const string KEY_LAST_PLAYER_NAME 	= "keyLastPlayerName";

    private const string KEY_GIVEN_FIRST_ITEM   = "keyGivenFirstItem";

    /// <summary>
    /// Starts as an empty delegate so invoking it with no subscribers does not throw.
    /// </summary>
    public static Action OnPlayerPurchased      = delegate { };

	public GameObject[] purchaseableItems;
	public PlayerData[] playerData;

    public GameObject firstBall;
    public GameObject secondBall;
    public GameObject thirdBall;

	public string lastPlayerName;
	public string lastPlayerStoreId;

	bool debug = false;

	public int price = 100;

	void Awake() {
        instance = instance == null ? this : instance;
		// Runs in Awake so playerData exists before Start selects from it.
		StorePlayerData();
	}

	void Start() {
		InitLastSelectedCharacter();
    }

    void OnEnable() {
        // Paired with the removal in OnDisable so a disabled manager gets no store events.
        StoreEvents.OnSoomlaStoreInitialized += GiveDefaultCharacter;
    }

    void OnDisable() {
        StoreEvents.OnSoomlaStoreInitialized -= GiveDefaultCharacter;
    }

    void StorePlayerData() {

		playerData = new PlayerData[purchaseableItems.Length];

		for(int index = 0; index < purchaseableItems.Length; index ++) {

			// Each purchaseable item must carry a PlayerData component, or its slot holds null.
			playerData[index] = purchaseableItems[index].GetComponent <PlayerData>();
		}
	}

    void GiveDefaultCharacter() {
        // The flag is saved before giving char0, so char0 is given once per saved preferences.
        if (!PlayerPrefs.HasKey(KEY_GIVEN_FIRST_ITEM)) {
            PlayerPrefs.SetInt(KEY_GIVEN_FIRST_ITEM, 1);
            IStore.Give("char0", 1);
        }
    }

	void InitLastSelectedCharacter() {

        // GetInt returns 0 when the key is absent, so a first run selects playerData[0].
        int lastIndex = GetLastPlayerIndex();
        SelectPlayer(playerData[lastIndex]);
	}

	public bool IsToShowPlayer() {

		if(debug) {

			Debug.Log("IsToShowPlayer : " + (IsCurrencyAvailable() && IsPlayerAvailable()).ToString());
		}

		// True only when the vc balance covers GlobalData.playerPrice and at least one player is
		// still unowned.
		return IsCurrencyAvailable() && IsPlayerAvailable();
	}

	bool IsCurrencyAvailable() {

		if(debug) {

			Debug.Log("IsCurrencyAvailable : " + (IStore.GetBalance("vc") >= GlobalData.playerPrice));
		}

		return (IStore.GetBalance("vc") >= GlobalData.playerPrice);
	}

	bool IsPlayerAvailable() {

		for(int index = 0; index < playerData.Length; index ++) {

			if(!IStore.IsPurchased(playerData[index].storeId)) {

				return true;
			}
		}

		return false;
	}

	public string GetLastPlayerId() {

		if(debug) {

			Debug.Log("GetLastPlayerId : " + PlayerPrefs.GetString(KEY_LAST_PLAYER_ID));
		}

		return PlayerPrefs.GetString(KEY_LAST_PLAYER_ID);
	}

    public int GetLastPlayerIndex() {
		if(debug) {

            Debug.Log("GetLastPlayerIndex : " + PlayerPrefs.GetInt(KEY_LAST_PLAYER_INDEX));
		}
        return PlayerPrefs.GetInt(KEY_LAST_PLAYER_INDEX);
    }

	public string GetLastPlayerName() {
		
		return PlayerPrefs.GetString(KEY_LAST_PLAYER_NAME);
	}

	public GameObject UnlockRandomUniquePlayer() {

		List <PlayerData> available = new List <PlayerData>();

		for(int index = 0; index < playerData.Length; index ++) {

			if(!IStore.IsPurchased(playerData[index].storeId)) {

				available.Add(playerData[index]);
			}
		}

		// Random.Range with ints excludes the upper bound; e.g. three unowned players give 0, 1 or
		// 2. Callers need at least one unowned player, which IsToShowPlayer checks.
		int random = UnityEngine.Random.Range(0, available.Count);

		if(debug) {

			Debug.Log("UnlockRandomUniqueCharacter : " + available[random].name);
		}

		IStore.Buy(available[random].storeId);
		SelectPlayer(available[random].GetComponent<PlayerData>());
        // Raised after the purchase and the selection are both done.
        OnPlayerPurchased();
		return available[random].firstCharacter;
	}

	public void SelectPlayer(PlayerData data) {

		PlayerPrefs.SetString(KEY_LAST_PLAYER_ID, data.storeId);
        PlayerPrefs.SetInt(KEY_LAST_PLAYER_INDEX, data.index);
		PlayerPrefs.SetString(KEY_LAST_PLAYER_NAME, data.name);

        // data.index must equal the player's position in playerData, since the balls are read
        // through it.
        firstBall   = playerData[data.index].firstCharacter;
        secondBall  = playerData[data.index].secondCharacter;
        thirdBall   = playerData[data.index].thirdCharacter;

        lastPlayerName = playerData[data.index].name;
		lastPlayerStoreId = playerData[data.index].storeId;
	}
}
