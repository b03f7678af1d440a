using UnityEngine;
using Soomla.Store;
using Unity.Lang;
using static Notification;

/// <summary>
/// Wrapper script for Unity-Soomla In App Purchasing
/// </summary>
public class IStore : MonoBehaviour
{
	public IStore(){}
	/// <summary>
	/// Determines if item by id is purchased
	/// </summary>
	/// <returns><c>true</c> if this instance is purchased the specified id; otherwise, <c>false</c>.</returns>
	/// <param name="id">Identifier.</param>
	public static bool IsPurchased(string id)
	{
		// Treats any positive stored count for the id as owned.
		return Utils.GetInt(id) >= 1;
	}
	
	/// <summary>
	/// Buy the item with given id.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static void Buy(string id)
	{
		// Purchase failures thrown synchronously close the progress bar and show an error popup.
		try
		{
			StoreInventory.BuyItem(id);
		}
		catch(System.Exception e)
		{
			print ("Problem "+e);
			Notify.HideProgressBar ();
			Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(()=> Messages.oops)), Localize.Instance.GetTextValue(Localize.GetMemberName(()=> Messages.there_was_a_problem_during_purchase)), TYPE.ERROR);
		}
	}
	
	/// <summary>
	/// Useful when giving an item as a gift. Give the item with id and amount.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="amount">Amount.</param>
	public static void Give(string id, int amount)
	{
		StoreInventory.GiveItem(id,amount);
	}
	
	public static int GetBalance(string id)
	{
		try{
		return StoreInventory.GetItemBalance(id);
		}catch{
			return 0;
		}
	}
	
	/// <summary>
	/// Restore your in app purchases in device
	/// </summary>
	public static void Restore()
	{
		// Restore listeners are set up before the restore starts so its events are not missed.
		Singleton<IStoreEvents>.Instance.InitializeRestoreTransactionEvents();
		SoomlaStore.RestoreTransactions ();
	}

}
