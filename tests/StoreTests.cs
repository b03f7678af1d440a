/*
 * Exercises the fortune wheel, the character shop and the store calls. Visit loads gameplay, sets
 * a balance and opens a screen; tests then spin, buy, watch a video or mark a market purchase
 * paid, and compare Balance, screen texts, pop-ups, ad calls and analytics.
 */
using System.Linq;
using Example;
using Soomla.Store;
using UnityApp.Ads;
using UnityEngine;
using Xunit;

/// <summary>The fortune wheel, the character shop and the store beneath them.</summary>
public class StoreTests : GameTest
{
	static void Visit(string button, int balance)
	{
		Load(Scenes.GamePlay);
		IStore.Give(IStoreIDS.VIRTUAL_CURRENCY, balance);
		Do("click " + button);
		Run(1);
	}

	/// <summary>
	/// Matches only when the image is shown and the title text equals the given title.
	/// </summary>
	static bool Popup(string image, string title) => Shown(image) && TextOf("PopUpTitle") == title;

	[Fact]
	public void ASpinCostsAHundredAndCreditsThePrizeUnderTheNeedleEvenIfTheWheelIsHiddenMeanwhile()
	{
		// 150 less the 100 spin cost leaves 50, so the balance afterwards is 50 plus the prize.
		Visit("Wheel", 150);
		Assert.Equal("150", TextOf("Balance"));
		Do("click Spin");
		Run(1);
		GameObject wheel = Get("FortuneWheel");
		// Hiding and showing the wheel mid-spin must not stop the prize being credited.
		wheel.SetActive(false);
		wheel.SetActive(true);
		Run(14);

		// The slice under the needle is the one whose up direction points most nearly straight up,
		// the largest transform.up.y.
		CircleSlice top = Engine.SceneObjects.Select(go => go.GetComponent<CircleSlice>()).Where(c => c != null).OrderByDescending(c => c.transform.up.y).First();
		Assert.Equal(50 + top.prizeAmount, Balance);
		Assert.Equal((50 + top.prizeAmount).ToString(), TextOf("Balance"));
		Assert.True(Shown(top.prizeAmount.ToString()));
		Assert.Contains(UnityEngine.Analytics.Analytics.Events, e => e.name == "Fortune_Wheel_Won" && (int)e.data["amount"] == top.prizeAmount);
	}

	[Fact]
	public void ASpinWithTooLittleCurrencyShowsTheMessageAndTakesNothing()
	{
		// With 99, one short of the cost, the spin shows the message at x 540, makes the needle
		// unresponsive and takes nothing; the message clears within three seconds.
		Visit("Wheel", 99);
		Do("click Spin");
		Run(0.5f);
		Assert.Contains(Program.Show(), line => line.StartsWith("not_enough_rubies (540,"));
		Assert.False(Niddle.instance.niddleResponsive);
		Run(3);
		Assert.DoesNotContain(Program.Show(), line => line.StartsWith("not_enough_rubies"));
		Assert.Equal(99, Balance);

		// Hidden while the message is up, the wheel shows it again at the next spin.
		Do("click Spin");
		Run(0.5f);
		GameObject wheel = Get("FortuneWheel");
		// Hiding the wheel hides the message too; showing it and spinning again brings the message
		// back.
		wheel.SetActive(false);
		Assert.DoesNotContain(Program.Show(), line => line.StartsWith("not_enough_rubies"));
		wheel.SetActive(true);
		Do("click Spin");
		Run(0.5f);
		Assert.Contains(Program.Show(), line => line.StartsWith("not_enough_rubies (540,"));
	}

	[Fact]
	public void ABoughtCharacterIsOwnedAndWornByTheBalls()
	{
		Visit("Shop", 100);
		// char3 costs the full 100 granted, leaving 0; its lock hides and the balls wear it after
		// Home.
		Do("click char3");
		Assert.True(IStore.IsPurchased("char3"));
		Assert.Equal(0, Balance);
		Assert.False(Shown("char3/Lock"));
		Assert.Contains(UnityEngine.Analytics.Analytics.Events, e => e.name == "Character_Purchased_" && (string)e.data["name"] == "char3");

		Do("click Home");
		Run(1);
		Assert.Equal("char3", BallManager.instance.ballScripts[0].character.body.holder.GetComponent<MeshFilter>().mesh.name);
	}

	[Fact]
	public void AnOwnedCharacterIsSelectedFreeAndAnUnaffordableOneOffersAVideo()
	{
		Visit("Shop", 40);
		// An owned character is selected free; char2 is beyond 40 and neither bought nor charged,
		// while char5's video button unlocks and selects it after the video ad.
		Do("click char0");
		Assert.Equal(0, PurchaseManager.instance.GetLastPlayerIndex());
		Do("click char2");
		Assert.False(IStore.IsPurchased("char2"));
		Assert.Equal(40, Balance);

		Do("click char5/WatchVideoAd");
		Run(1.2f);
		Assert.True(IStore.IsPurchased("char5"));
		Assert.Equal(5, PurchaseManager.instance.GetLastPlayerIndex());
		Assert.Contains("video", AdManager.Shown);
	}

	[Fact]
	public void BuyingWithTooLittleCurrencyShowsTheProblemAndKeepsTheBalance()
	{
		Load(Scenes.GamePlay);
		IStore.Give(IStoreIDS.VIRTUAL_CURRENCY, 50);
		IStore.Buy("char2");
		Run(0.5f);
		Assert.False(IStore.IsPurchased("char2"));
		Assert.Equal(50, Balance);
		Assert.True(Popup("ErrorImage", "Oops!"));
		// The failed purchase shows the Oops error and keeps the 50; an unknown currency id reads
		// as 0.
		Assert.Equal(0, IStore.GetBalance("unknown"));
	}

	[Fact]
	public void RemovingAdsAnswersUnpaidAndARestoreFindsNothingButSucceeds()
	{
		Visit("Shop", 0);
		// Unpaid, the no-ads item stays unowned behind an error; Restore still reports success and
		// leaves the button shown.
		Do("click RemoveAd");
		Run(0.5f);
		Assert.False(IStore.IsPurchased(IStoreIDS.REMOVE_AD));
		Assert.True(Popup("ErrorImage", "Oops!"));
		Do("click PopUpOk");
		Run(0.5f);

		Do("click Restore");
		Run(0.5f);
		Assert.True(Popup("SuccessImage", "Congratulations!"));
		Assert.Equal("All items are restored.", TextOf("PopUpDescription"));
		Assert.True(Shown("RemoveAd"));
	}

	[Fact]
	public void APaidNoAdsItemRemovesTheAdsAndItsButton()
	{
		Visit("Shop", 0);
		SoomlaStore.MarkMarketPurchasePaid(IStoreIDS.REMOVE_AD);
		Run(0.5f);
		Assert.True(Popup("SuccessImage", "Congratulations!"));
		Assert.False(Shown("RemoveAd"));

		Do("click Home");
		Run(1);
		AdManager.Shown.Clear();
		// Once the no-ads item is paid, even a pending interstitial is not shown on the next load.
		AdExpert.IsInterstitialAdPending = true;
		Load(Scenes.GamePlay);
		Assert.DoesNotContain("interstitial", AdManager.Shown);
		Assert.Single(UnityEngine.Analytics.Analytics.Events, e => e.name == "Ad_Remove_Purchased");
	}

	[Fact]
	public void CurrencyIsGivenAndTakenInSlotsThatAddUpToTheAmount()
	{
		Load(Scenes.GamePlay);
		// Giving 1001 credits 4 at once and the rest over the next seconds; taking 101 removes 2
		// in the first frame and reaches 900 after three seconds.
		CurrencyManager.instance.GiveVirtualCurrency(1001);
		Assert.Equal(4, Balance);
		Run(5);
		Assert.Equal(1001, Balance);

		CurrencyManager.instance.TakeVirtualCurrency(101);
		Engine.Frame();
		Assert.Equal(999, Balance);
		Run(3);
		Assert.Equal(900, Balance);
	}
}
