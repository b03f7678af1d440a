using System;
using Soomla.Store;
using UnityApp.Ads;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///  Gives offers to the player.
///  Four types of offers . first time ruby, daily time ruby, ruby for video, characher for ruby. 
/// </summary>
public class IncentiveService : MonoBehaviour {

    /// <summary>
    /// Set in Awake; the first instance is kept and later ones do not replace it.
    /// </summary>
    public static IncentiveService instance;

    //For Appeared Offers
    private const string KEY_FIRST_TIME_RUBY = "keyFirstTimeRubyOffer";
    /// <summary>
    /// Holds the last claim time as "year_month_day_hour_minute_second" in local time, written by
    /// SaveCurrentTime.
    /// </summary>
    private const string KEY_DAILY_OFFER_TIME = "keyDailyOfferTime";

    /// <summary>
    /// The one-time ruby gift is offered once the "Default" mode play count reaches 3.
    /// </summary>
    private const int FIRST_TIME_FREE_RUBY_AFTER_GAME = 3;
    private const int HOURS_TO_SHOW_DAILY_OFFER = 6;

    //UI Screen References
    public ParticleSystem starParticle;
    public ParticleSystem starParticleCharacter;
    public ParticleSystem starParticleRubyForVideo;

    public GameObject firstTimeFreeRubyButton;
    public GameObject firstTimeFreeRubySuccessButton;

    public GameObject dailyRubyOfferButton;
    public GameObject dailyRubyOfferSuccessButton;

    public GameObject rubyForVideoButton;
    public GameObject rubyForVideoSuccessButton;

    public GameObject characterPurchaseButton;
    public GameObject characterPurchaseSuccessButton;
    public GameObject characterHolder;

    public Text UIRubyCount;

    void OnEnable() {
        StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
    }
    void OnDisable() {
        StoreEvents.OnCurrencyBalanceChanged -= onCurrencyBalanceChanged;
        // Cancels a pending GiveRubyForVideo, so no reward is given if this object is disabled
        // within that second.
        CancelInvoke();
    }
    /// <summary>
    /// The event arguments are not used; the balance is read again from the store.
    /// </summary>
    void onCurrencyBalanceChanged(VirtualCurrency vc, int a, int b) {
        UIRubyCount.text = IStore.GetBalance(IStoreIDS.VIRTUAL_CURRENCY).ToString();
    }
    private void Awake() {
        instance = (instance == null) ? this : instance;
    }
    private void Start() {
        UIRubyCount.text = IStore.GetBalance(IStoreIDS.VIRTUAL_CURRENCY).ToString();
        GiveIncentiveOffers();
    }
    /// <summary>
    /// First hides all initially,
    /// then keeps showing offer incrementally.
    /// </summary>
    private void GiveIncentiveOffers() {
        // Hiding everything first lets each Offer method switch on only its own button.
        HideAllIncentives();
        OfferFirstTimeRuby();
        OfferDailyRuby();
        OfferRubyForVideo();
        OfferCharacterPurchase();
    }

	/// <summary>
	/// Shows the ruby for video offer at realtime.
	/// </summary>
    private void CheckToShowOfferRealTime() {
        OfferRubyForVideo();
    }

    ///////////////////////////// HELPERS ////////////////////
    /// <summary>
    /// Resets all panels for offer.
    /// Simply deactivating all offer game objects.
    /// </summary>
    private void HideAllIncentives() {
        starParticle.Stop();
        starParticleCharacter.Stop();
        starParticleRubyForVideo.Stop();

        firstTimeFreeRubyButton.SetActive(false);
        firstTimeFreeRubySuccessButton.SetActive(false);

        dailyRubyOfferButton.SetActive(false);
        dailyRubyOfferSuccessButton.SetActive(false);

        rubyForVideoButton.SetActive(false);
        rubyForVideoSuccessButton.SetActive(false);

        characterPurchaseButton.SetActive(false);
        characterPurchaseSuccessButton.SetActive(false);
    }
    /// <summary>
    /// Checks if it can offer the first time ruby.
    /// </summary>
    private void OfferFirstTimeRuby() {
        if (IsToOfferFirstTimeRuby()) {
            firstTimeFreeRubyButton.SetActive(true);
        }
    }
    /// <summary>
    /// Determines whether this instance offers first time ruby.
    /// If ruby was already given, there is no need to give it
    /// no need to give.
    /// If game played count is higher than specified count
    /// just return true to give.
    /// </summary>
    /// <returns><c>true</c> if this instance offers first time ruby ; otherwise, <c>false</c>.</returns>
    private bool IsToOfferFirstTimeRuby() {
        // Only the presence of the key marks the gift as claimed; its value is never read.
        if (PlayerPrefs.HasKey(KEY_FIRST_TIME_RUBY))
            return false;

        if (Stats.GetGamePlayed("Default") >= FIRST_TIME_FREE_RUBY_AFTER_GAME)
            return true;
        else
            return false;
    }
    /// <summary>
    /// Claims the first time ruby given . and give ruby.
    /// </summary>
    public void GiveFirstTimeFreeRuby() {
        // The claim is saved before the currency is given, so the offer does not show again in
        // later sessions.
        PlayerPrefs.SetInt(KEY_FIRST_TIME_RUBY, 1);
        CurrencyManager.instance.GiveVirtualCurrency(80);
        firstTimeFreeRubyButton.SetActive(false);
        firstTimeFreeRubySuccessButton.SetActive(true);
        PlayParticleSystem(starParticle);
    }
    /// <summary>
    /// Offers the daily ruby.
    /// </summary>
    private void OfferDailyRuby() {
        if (IsToShowDailyRubyOffer()) {
            dailyRubyOfferButton.SetActive(true);
        }
    }
    /// <summary>
    /// Determines whether this instance is to show daily ruby  offer.
    /// Checks the time difference from the last time daily offer given.
    /// If difference is higher than specified hours. Return true.
    /// </summary>
    /// <returns><c>true</c> if this instance is to SHOW daily ruby offer; otherwise, <c>false</c>.</returns>
    private bool IsToShowDailyRubyOffer() {
        string timeString = PlayerPrefs.GetString(KEY_DAILY_OFFER_TIME);

        // The very first check only stores the current time and returns false, so the first daily
        // offer appears six hours after that.
        if (timeString == string.Empty) {
            SaveCurrentTime(KEY_DAILY_OFFER_TIME);
        } else {
            DateTime before = GetTime(timeString);
            DateTime now = DateTime.Now;
            // TotalHours is fractional: saved at 10:00 and checked at 15:59 gives 5.98, not shown;
            // at 16:00 it gives 6.0, shown.
            var hours = (now - before).TotalHours;

            if (hours >= HOURS_TO_SHOW_DAILY_OFFER)
                return true;
        }

        return false;
    }
    /// <summary>
    /// Saves the current time to prefs.
    /// </summary>
    /// <param name="key">Key.</param>
    private void SaveCurrentTime(string key) {
        // Parts are not zero-padded, so 9 seconds is written as "9"; GetTime reads the six parts
        // back in this order.
        string now = DateTime.Now.Year + "_" + DateTime.Now.Month + "_" +
                    DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" +
                    DateTime.Now.Minute + "_" + DateTime.Now.Second;

        PlayerPrefs.SetString(key, now);
    }
    /// <summary>
    /// Gets the time from pref.
    /// </summary>
    /// <returns>The time.</returns>
    /// <param name="timeString">Time string.</param>
    private DateTime GetTime(string timeString) {
        // Expects exactly six integer parts split by '_'; int.Parse throws on a non-number, and
        // the DateTime constructor throws on an impossible date.
        string[] times = timeString.Split('_');
        return new DateTime(int.Parse(times[0]), int.Parse(times[1]), int.Parse(times[2]),
            int.Parse(times[3]), int.Parse(times[4]), int.Parse(times[5]));
    }
    /// <summary>
    /// Claims the daily ruby offer 
    /// </summary>
    public void GiveDailyFreeRuby() {
        CurrencyManager.instance.GiveVirtualCurrency(25);
        // Saving the time here restarts the six-hour wait from the moment of the claim.
        SaveCurrentTime(KEY_DAILY_OFFER_TIME);
        dailyRubyOfferButton.SetActive(false);
        dailyRubyOfferSuccessButton.SetActive(true);
        PlayParticleSystem(starParticle);
    }
    /// <summary>
    /// Offers the video ruby.
    /// Shows the button only when a reward video is available
    /// and ads have not been removed, otherwise hides it.
    /// </summary>
    private void OfferRubyForVideo() {
        if (IsToOfferRubyForVideo()) {
            rubyForVideoButton.SetActive(true);
        } else {
            rubyForVideoButton.SetActive(false);
        }
    }
    /// <summary>
    /// Invoked when the player clicks on the claim video ruby
    /// button. Displays the video ad.
    /// </summary>
    public void ShowVideoForRuby() {
        rubyForVideoButton.SetActive(false);
        AdExpert.instance.ShowVideoAd(null);
        // The reward follows one second after the request, independent of how the video ends.
        Invoke("GiveRubyForVideo", 1f);
    }
    /// <summary>
    /// Gives the ruby for video.
    /// Invoked shortly after the video ad is shown.
    /// </summary>
    public void GiveRubyForVideo() {
        rubyForVideoButton.SetActive(false);
        rubyForVideoSuccessButton.SetActive(true);
        PlayParticleSystem(starParticleRubyForVideo);
        CurrencyManager.instance.GiveVirtualCurrency(25);
    }
    /// <summary>
    /// Determines whether this instance is to offer ruby for video.
    /// </summary>
    /// <returns><c>true</c> if this instance is to offer ruby for video; otherwise, <c>false</c>.</returns>
    private bool IsToOfferRubyForVideo() {
        if (AdManager.IsAvailableRewardVideo() && !IStore.IsPurchased(IStoreIDS.REMOVE_AD))
            return true;
        else
            return false;
    }
    /// <summary>
    /// Plays the particle system.
    /// This is called when any offer is successfully claimed
    /// and we want show the star particle effect
    /// </summary>
    /// <param name="ps">Ps.</param>
    private void PlayParticleSystem(ParticleSystem ps) {
        // Stopping first restarts the effect from the beginning if it is still playing.
        ps.Stop();
        ps.Play();
        SoundManager.instance.PlaySound(SoundManager.instance.sound_Celebration);
    }
    /// <summary>
    /// Offers the character purchase.
    /// </summary>
    private void OfferCharacterPurchase() {
        if (IsToOfferCharacterPurchase()) {
            characterPurchaseButton.SetActive(true);
        } else {
            characterPurchaseButton.SetActive(false);
        }
    }
    /// <summary>
    /// Invoked when the player clicks on the purchase character button .
    /// after player clicks check if the userb has amount greater than player price.
    /// </summary>
    public void GiveRandomCharacter() {
        // The balance is checked against GlobalData.playerPrice, not against any PlayerData.price.
        if (IStore.GetBalance(IStoreIDS.VIRTUAL_CURRENCY) >= GlobalData.playerPrice) {

            // The old preview is removed at once, before the new character is parented under the
            // same holder.
            DestroyImmediate(characterHolder.transform.FindChild("Character").gameObject);
            // Give the unlocked character randomly here
            GameObject randomPlayer = PurchaseManager.instance.UnlockRandomUniquePlayer();
            GameObject go = Instantiate(randomPlayer, characterHolder.transform);
            // Resetting the local transform puts the new character at the holder's origin.
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;

            characterPurchaseButton.SetActive(false);
            characterPurchaseSuccessButton.SetActive(true);
            PlayParticleSystem(starParticleCharacter);

            BallManager.instance.UpdateCharacters();
        }
        else {
            // The purchase button is also hidden when the balance is too low.
            characterPurchaseButton.SetActive(false);
            Shaker.instance.Shake();
            SoundManager.instance.PlaySound(SoundManager.instance.sound_NotEnoughRuby);
        }
    }
    /// <summary>
    /// Determines whether this instance is to offer character purchase.
    /// </summary>
    /// <returns><c>true</c> if this instance is to offer character purchase; otherwise, <c>false</c>.</returns>
    private bool IsToOfferCharacterPurchase() {
        return (PurchaseManager.instance.IsToShowPlayer());
    }
}
