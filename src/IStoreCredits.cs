using System;
using UnityEngine;
using Soomla.Store;

/// <summary>
/// This is the catalogue passed to SoomlaStore.Initialize: one currency, the no-ads item and
/// thirteen characters.
/// </summary>
public class IStoreCredits : IStoreAssets
{
	/** IStoreAssets methods **/

	public int GetVersion()
	{
		// Soomla compares this number to detect catalogue changes. Raise it whenever the items
		// change, so the stored metadata gets replaced.
		return 1;
	}

	public VirtualCurrency[] GetCurrencies()
	{
		return new VirtualCurrency[]{VIRTUAL_CURRENCY};
	}

	public VirtualGood[] GetGoods()
	{
		// A good that is bought or checked by ID has to be listed here, or the store cannot
		// resolve it.
		return new VirtualGood[]{NO_ADS_LTVG, CHAR_0, CHAR_1, CHAR_2, CHAR_3, CHAR_4, CHAR_5, CHAR_6, CHAR_7, CHAR_8, CHAR_9, CHAR_10, CHAR_11, CHAR_12};
	}

	public VirtualCurrencyPack[] GetCurrencyPacks()
	{
		// No packs are defined, so this catalogue offers no way to buy vc with money.
		return new VirtualCurrencyPack[]{};
	}

	public VirtualCategory[] GetCategories()
	{
	    return new VirtualCategory[]{ /* none */ };
	}

    /** Static Final Members **/
    public static VirtualCurrency VIRTUAL_CURRENCY = new VirtualCurrency(
		"Currency",												// Name
		string.Empty,											// Description
		"vc"													// Item ID
    );

    /// <summary>
    /// Bought once and then owned for good. IStore.IsPurchased and IStoreEvents both identify it by
    /// this ItemId.
    /// </summary>
    public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
        "No Ads",												// Name
        "No More Ads!",											// Description
        ".removead",											// Item ID
        new PurchaseWithMarket("com.ralvetro.ringle.removead", 0.99)
	);



    /// <summary>
    /// Every character costs 100 vc. For example, a balance of 250 vc buys two characters and
    /// leaves 50. The IDs char0 to char12 must stay unique.
    /// </summary>
    public static VirtualGood CHAR_0 = new LifetimeVG(
        "Character",    // Name
        string.Empty,                              // Description
        "char0",                               // Item ID
        new PurchaseWithVirtualItem("vc", 100)           // Purchase Type (Purchase with Virtual Item: 100 vc)
    );

    public static VirtualGood CHAR_1 = new LifetimeVG(
        "Character",    // Name
        string.Empty,                              // Description
        "char1",                               // Item ID
        new PurchaseWithVirtualItem("vc", 100)           // Purchase Type (Purchase with Virtual Item: 100 vc)
    );

    public static VirtualGood CHAR_2 = new LifetimeVG(
        "Character",    // Name
        string.Empty,                              // Description
        "char2",                               // Item ID
        new PurchaseWithVirtualItem("vc", 100)           // Purchase Type (Purchase with Virtual Item: 100 vc)
    );

    public static VirtualGood CHAR_3 = new LifetimeVG(
        "Character",    // Name
        string.Empty,                              // Description
        "char3",                               // Item ID
        new PurchaseWithVirtualItem("vc", 100)           // Purchase Type (Purchase with Virtual Item: 100 vc)
    );

    public static VirtualGood CHAR_4 = new LifetimeVG(
        "Character",    // Name
        string.Empty,                              // Description
        "char4",                               // Item ID
        new PurchaseWithVirtualItem("vc", 100)           // Purchase Type (Purchase with Virtual Item: 100 vc)
    );

    public static VirtualGood CHAR_5 = new LifetimeVG(
        "Character",    // Name
        string.Empty,                              // Description
        "char5",                               // Item ID
        new PurchaseWithVirtualItem("vc", 100)           // Purchase Type (Purchase with Virtual Item: 100 vc)
    );

    public static VirtualGood CHAR_6 = new LifetimeVG(
        "Character",    // Name
        string.Empty,                              // Description
        "char6",                               // Item ID
        new PurchaseWithVirtualItem("vc", 100)           // Purchase Type (Purchase with Virtual Item: 100 vc)
    );

    public static VirtualGood CHAR_7 = new LifetimeVG(
        "Character",    // Name
        string.Empty,                              // Description
        "char7",                               // Item ID
        new PurchaseWithVirtualItem("vc", 100)           // Purchase Type (Purchase with Virtual Item: 100 vc)
    );

    public static VirtualGood CHAR_8 = new LifetimeVG(
        "Character",    // Name
        string.Empty,                              // Description
        "char8",                               // Item ID
        new PurchaseWithVirtualItem("vc", 100)           // Purchase Type (Purchase with Virtual Item: 100 vc)
    );

    public static VirtualGood CHAR_9 = new LifetimeVG(
        "Character",    // Name
        string.Empty,                              // Description
        "char9",                               // Item ID
        new PurchaseWithVirtualItem("vc", 100)           // Purchase Type (Purchase with Virtual Item: 100 vc)
    );

    public static VirtualGood CHAR_10 = new LifetimeVG(
        "Character",    // Name
        string.Empty,                              // Description
        "char10",                               // Item ID
        new PurchaseWithVirtualItem("vc", 100)           // Purchase Type (Purchase with Virtual Item: 100 vc)
    );

    public static VirtualGood CHAR_11 = new LifetimeVG(
        "Character",    // Name
        string.Empty,                              // Description
        "char11",                               // Item ID
        new PurchaseWithVirtualItem("vc", 100)           // Purchase Type (Purchase with Virtual Item: 100 vc)
    );

    public static VirtualGood CHAR_12 = new LifetimeVG(
        "Character",    // Name
        string.Empty,                              // Description
        "char12",                               // Item ID
        new PurchaseWithVirtualItem("vc", 100)           // Purchase Type (Purchase with Virtual Item: 100 vc)
    );

}
