/*
 * Connects the Soomla store to the game's ads, popups and analytics. Start subscribes this
 * component's handlers to the static StoreEvents before it initializes the store with the
 * IStoreCredits catalog, so the handlers are in place for events raised once initialization
 * begins. After initialization, AdManager is set up with the no-ads ownership state, and purchase
 * events drive a progress bar, popups, ad removal and analytics reports. Restore-transaction
 * handlers are attached separately through InitializeRestoreTransactionEvents. A progress bar
 * shown when a purchase or restore starts is hidden by the completion, cancellation and error
 * handlers.
 */
using UnityEngine;
using Soomla.Store;
using static Notification;
using UnityApp.Ads;
using com.ralvetro.services.Analytics;

public class IStoreEvents : MonoBehaviour
{

    /// <summary>
    /// Static, so it is shared by every instance of this component; it is set only in
    /// InitializeRestoreTransactionEvents.
    /// </summary>
    static bool isRestoreTransactionInitialized;

    void Start()
    {
        StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;
        StoreEvents.OnItemPurchaseStarted += OnItemPurchaseStarted;
        StoreEvents.OnItemPurchased += OnItemPurchased;

        StoreEvents.OnMarketPurchaseCancelled += OnMarketPurchaseCancelled;

        StoreEvents.OnUnexpectedStoreError += OnUnexpectedStoreError;

        // The store is initialized only once per run, so a later instance of this component reuses
        // the store that is already running.
        if (!SoomlaStore.Initialized)
        {
            SoomlaStore.Initialize(new IStoreCredits());
        }
    }

    /// <summary>
    /// The store events are static, so a destroyed copy takes its handlers off them.
    /// </summary>
    void OnDestroy()
    {
        StoreEvents.OnSoomlaStoreInitialized -= OnSoomlaStoreInitialized;
        StoreEvents.OnItemPurchaseStarted -= OnItemPurchaseStarted;
        StoreEvents.OnItemPurchased -= OnItemPurchased;

        StoreEvents.OnMarketPurchaseCancelled -= OnMarketPurchaseCancelled;

        StoreEvents.OnUnexpectedStoreError -= OnUnexpectedStoreError;
    }

    /// <summary>
    /// Because the flag is static, repeat calls from any instance do nothing, and the restore
    /// handlers stay bound to the instance that first called this.
    /// </summary>
    public void InitializeRestoreTransactionEvents()
    {
        if (!isRestoreTransactionInitialized)
        {
            isRestoreTransactionInitialized = true;
            StoreEvents.OnRestoreTransactionsStarted += OnRestoreTransactionsStarted;
            StoreEvents.OnRestoreTransactionsFinished += OnRestoreTransactionsFinished;
        }
    }

    void OnSoomlaStoreInitialized()
    {
        // The second argument tells AdManager whether IStore.IsPurchased reports the no-ads
        // lifetime item as already owned.
        AdManager.Initialize(this.gameObject, IStore.IsPurchased(IStoreCredits.NO_ADS_LTVG.ItemId), null);
    }

    void OnItemPurchaseStarted(PurchasableVirtualItem pv)
    {
        // Only the no-ads item shows the progress bar, and other purchases start without one.
        if (pv.ID == IStoreCredits.NO_ADS_LTVG.ItemId)
        {
            Notification.Notify.ShowProgressBar((bool isShowing) =>
            {

            });
        }
    }

    void OnItemPurchased(PurchasableVirtualItem pv, string s)
    {
        // The bar is hidden for every purchased item, whether or not it was shown when the
        // purchase started.
        Notification.Notify.HideProgressBar();
        if (pv.ID == IStoreCredits.NO_ADS_LTVG.ItemId)
        {
            // Ads are turned off and the banner is hidden right away. The purchase is then
            // reported, and the remove-ad button is refreshed only if a PurchaseSceneManager
            // instance exists.
            AdManager.RemoveAd(true);
            AdManager.HideBanner();
            AnalyticsService.Report("Ad_Remove_Purchased");

            if (PurchaseSceneManager.instance != null)
            {
                PurchaseSceneManager.instance.CheckToHideRemoveAdButton();
            }
            Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.congratulation))
                    , Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.removed_all_ad)), TYPE.SUCCESS);
        }
        else if(pv.ID == IStoreCredits.CHAR_0.ItemId)
        {
            // Character items map by number to a playerData index. For example, char0 reports
            // playerData[0].name and char9 reports playerData[9].name.
            AnalyticsService.ReportCharacterPurchase(PurchaseManager.instance.playerData[0].name);
        }
        else if (pv.ID == IStoreCredits.CHAR_1.ItemId)
        {
            AnalyticsService.ReportCharacterPurchase(PurchaseManager.instance.playerData[1].name);
        }
        else if (pv.ID == IStoreCredits.CHAR_2.ItemId)
        {
            AnalyticsService.ReportCharacterPurchase(PurchaseManager.instance.playerData[2].name);
        }
        else if (pv.ID == IStoreCredits.CHAR_3.ItemId)
        {
            AnalyticsService.ReportCharacterPurchase(PurchaseManager.instance.playerData[3].name);
        }
        else if (pv.ID == IStoreCredits.CHAR_4.ItemId)
        {
            AnalyticsService.ReportCharacterPurchase(PurchaseManager.instance.playerData[4].name);
        }
        else if (pv.ID == IStoreCredits.CHAR_5.ItemId)
        {
            AnalyticsService.ReportCharacterPurchase(PurchaseManager.instance.playerData[5].name);
        }
        else if (pv.ID == IStoreCredits.CHAR_6.ItemId)
        {
            AnalyticsService.ReportCharacterPurchase(PurchaseManager.instance.playerData[6].name);
        }
        else if (pv.ID == IStoreCredits.CHAR_7.ItemId)
        {
            AnalyticsService.ReportCharacterPurchase(PurchaseManager.instance.playerData[7].name);
        }
        else if (pv.ID == IStoreCredits.CHAR_8.ItemId)
        {
            AnalyticsService.ReportCharacterPurchase(PurchaseManager.instance.playerData[8].name);
        }
        else if (pv.ID == IStoreCredits.CHAR_9.ItemId)
        {
            AnalyticsService.ReportCharacterPurchase(PurchaseManager.instance.playerData[9].name);
        }
    }

    void OnRestoreTransactionsStarted()
    {
        // The bar stays visible until OnRestoreTransactionsFinished hides it.
        Notification.Notify.ShowProgressBar((bool isShowing) =>
        {

        });
    }

    void OnMarketPurchaseCancelled(PurchasableVirtualItem pv)
    {
        Notification.Notify.HideProgressBar();
        Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops))
                    , Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.there_was_a_problem_during_purchase)), TYPE.ERROR);
    }

    void OnRestoreTransactionsFinished(bool success)
    {
        Notification.Notify.HideProgressBar();

        if (success)
        {
            Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.congratulation))
                    , Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.restored_all_items)), TYPE.SUCCESS);
            // On success, AdExpert.CheckToRemoveAd re-checks the ad state, and the remove-ad
            // button is refreshed the same way as after a direct purchase.
            AdExpert.CheckToRemoveAd();
            if (PurchaseSceneManager.instance != null)
            {
                PurchaseSceneManager.instance.CheckToHideRemoveAdButton();
            }
        }
        else
        {
            Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops))
                    , Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.there_was_a_problem_during_restore_purchase)), TYPE.ERROR);
        }
    }

    /// <summary>
    /// The error code is not read, so every unexpected error shows the same purchase-problem popup
    /// as a cancellation.
    /// </summary>
    void OnUnexpectedStoreError(int error)
    {
        Notification.Notify.HideProgressBar();
        Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops))
                    , Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.there_was_a_problem_during_purchase)), TYPE.ERROR);
    }
}
