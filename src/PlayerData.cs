using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// PlayerData which contain information of the player
/// to purchase the player.
/// </summary>
public class PlayerData : MonoBehaviour {

    [Header("For Purchase Scene")]
    public Image touchArea;
    public GameObject characterView;

    public string name;
    public string storeId;
    public int index;
    public int price;

    public GameObject priceHolder;
    public GameObject nameHolder;

    public GameObject watchVideoAd;

    public GameObject locker;

    [Header("For Instantiation in Gameplay")]
    public GameObject firstCharacter;
    public GameObject secondCharacter;
    public GameObject thirdCharacter;

    //--- Default methods ---//

    private void Start() {
        // Needs a child named "NameHolder" with a Text, and priceHolder needs a child named
        // "Text".
        transform.FindChild("NameHolder").GetComponent<Text>().text = name;
        priceHolder.transform.FindChild("Text").gameObject.GetComponent<Text>().text = price.ToString();

        transform.GetComponent<Button>().onClick.AddListener(Buy);
        watchVideoAd.GetComponent<Button>().onClick.AddListener(WatchVideoForPlayer);
        // The ad button starts hidden; only CheckToShowWatchAd turns it on.
        watchVideoAd.SetActive(false);

        // Characters already owned start unlocked, with no price shown.
        if (IStore.IsPurchased(storeId)) {
            locker.SetActive(false);
            priceHolder.SetActive(false);
        }
    }
    //--- Custom methods ---//

    /// <summary>
    /// Sees if you can buy the player, by checking if
    /// you have purchased himb before, then just select him.
    /// Otherwise, check if you have enough ruby to buy then buy and select.
    /// Otherwise, alert of not enough ruby.
    /// </summary>
    public void Buy() {
        // An owned character is selected again without spending currency.
        if (IStore.IsPurchased(storeId)) {
            PurchaseManager.instance.SelectPlayer(this);
            locker.SetActive(false);
        }
        else if (IsCurrencyAvailable()) {
            IStore.Buy(storeId);
            PurchaseManager.instance.SelectPlayer(this);
            locker.SetActive(false);
            priceHolder.SetActive(false);

            SoundManager.instance.PlaySound(SoundManager.instance.sound_Celebration);
        }
        else {
            Shaker.instance.Shake();
            SoundManager.instance.PlaySound(SoundManager.instance.sound_NotEnoughRuby);
        }
    }
    /// <summary>
    /// Checks if there is enough ruby to purchase the player.
    /// </summary>
    /// <returns><c>true</c>, if currency is available, <c>false</c> otherwise.</returns>
    private bool IsCurrencyAvailable() {
        // An equal balance counts as affordable: a balance of 50 buys a price of 50.
        if (IStore.GetBalance(IStoreIDS.VIRTUAL_CURRENCY) >= price)
            return true;
        else
            return false;
    }
    /// <summary>
    /// Checks if there is video ad for giving the player.
    /// </summary>
    /// <returns><c>true</c>, if video ad available, <c>false</c> otherwise.</returns>
    private bool IsVideoAdAvailable() {
        if (AdExpert.instance.IsVideoAvailable() && !IStore.IsPurchased(IStoreIDS.REMOVE_AD))
            return true;
        else
            return false;
    }
    /// <summary>
    /// Extracts the player build id from the player name
    /// </summary>
    /// <returns>id of the player.</returns>
    /// <param name="name">Name of the player .</param>
    private int GetId(string name) {
        // Trim strips any of these letters from both ends, so "char12" gives 12; anything left
        // that is not digits makes int.Parse throw.
        char[] prefixLetters = {'c','h','a','r'};
        return int.Parse(name.Trim(prefixLetters));
    }

    /// <summary>
    /// Selects the player to use.
    /// </summary>
    public void SelectPlayer() {
        PurchaseManager.instance.SelectPlayer(this);
    }
    /// <summary>
    /// Displays the video ad for watching video.
    /// </summary>
    private void WatchVideoForPlayer() {
        watchVideoAd.SetActive(false);
        AdExpert.instance.ShowVideoAd(null);
        // The grant is scheduled one second after the ad is requested; it does not wait on
        // ShowVideoAd.
        Invoke("GivePlayer", 1f);
    }
    /// <summary>
    /// If the video for gaining the player is watched.
    /// This collects the player and select him. Then update UI.
    /// </summary>
    private void GivePlayer() {
        IStore.Give(storeId, 1);
        PurchaseManager.instance.SelectPlayer(this);
        locker.SetActive(false);
        priceHolder.SetActive(false);
        // Selection is applied again 0.1 seconds later.
        Invoke("SelectPlayer", 0.1f);

        SoundManager.instance.PlaySound(SoundManager.instance.sound_Celebration);
    }
    /// <summary>
    /// Checks to show watch ad. For
    /// Invoked by PurchaseManager's function
    /// </summary>
    public void CheckToShowWatchAd() {
        // The ad button is offered only when the price can't be paid, a video is ready and ads
        // were not removed.
        if (!IsCurrencyAvailable() && IsVideoAdAvailable()) {
            watchVideoAd.SetActive(true);
        }
    }
}
