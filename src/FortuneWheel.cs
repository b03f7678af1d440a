/*
 * Runs a paid fortune-wheel spin: SpinStart charges 100 of currency "vc" when the balance allows
 * it, or else shakes the screen and slides in a not-enough message. Spining turns the wheel by a
 * decaying per-frame angle and pulls the needle back once it has slowed to half its starting
 * speed. SpinEnd then raycasts under the needle to find the winning slice, and Blinking flashes
 * that slice, shows YouWin and credits the prize. The balance label refreshes on Start and on each
 * store balance event received while enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Soomla.Store;
using System;
using com.ralvetro.services.Analytics;

public class FortuneWheel : MonoBehaviour
{

	public Text virtualCurrency;

	float speed;
	public Color blinkColor;

	public GameObject wheel;
	public GameObject niddle;
	public LayerMask layerMask;

	public RectTransform notSufficientMsgRect;
	Vector2 notSufficientMsgHiddenPos;
	Vector2 notSufficientMsgVisiblePos;

	/// <summary>
	/// True while the not-enough message is shown or sliding out, which blocks a second shake and
	/// message until the hide callback or OnDisable clears it.
	/// </summary>
	bool isBusy = false;
	Vector3 centerOfRotation = Vector3.zero;
	Vector3 axisOfRotation = new Vector3(0, 0, -1);

	float time = 0;
	float percentage = 0;
	float timeToShowMsg = 0.3f;
	/// <summary>
	/// Limits BringNeedleBack to one call per spin; SpinEnd resets it.
	/// </summary>
	bool isBringNeedleBackCalled = false;
	/// <summary>
	/// Set when a spin is paid for and cleared only after the prize blinking ends, so taps during a
	/// spin neither charge again nor start a second spin.
	/// </summary>
	bool isFortuneWheelSpinning = false;

	void OnEnable()
	{
		StoreEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
		// A paid spin stopped by OnDisable spins again, so its prize is still given.
		if (isFortuneWheelSpinning)
		{
			StartCoroutine(Spining());
		}
	}

	/// <summary>
	/// Unsubscribing here keeps a disabled wheel from receiving balance events. CancelInvoke drops
	/// any pending HideNotSufficientMsg, so the message is put back hidden here instead.
	/// </summary>
	void OnDisable()
	{
		StoreEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
		CancelInvoke();
		if (isBusy)
		{
			isBusy = false;
			notSufficientMsgRect.anchoredPosition = notSufficientMsgHiddenPos;
		}
		SoundManager.instance.StopSound(SoundManager.instance.sound_spin_running);
	}

	void Start()
	{
		UpdateBalance();

		// The message's authored position is its hidden spot; the visible spot keeps the same
		// height with x centered at 0.
		notSufficientMsgHiddenPos = notSufficientMsgRect.anchoredPosition;
		notSufficientMsgVisiblePos = new Vector2(0, notSufficientMsgRect.anchoredPosition.y);
	}

	public void OnCurrencyBalanceChanged(VirtualCurrency vc, int balance, int amountAdded)
	{
		UpdateBalance();
	}

	public void UpdateBalance()
	{
		virtualCurrency.text = IStore.GetBalance("vc").ToString();
	}

	public void SpinStart()
	{
		// A spin costs 100; any balance below that goes to the not-enough branch instead.
		if (IStore.GetBalance("vc") >= 100)
		{
			if (!isFortuneWheelSpinning)
			{
				isFortuneWheelSpinning = true;

				AnalyticsService.Report("Fortune_Wheel_Played");
				CurrencyManager.instance.TakeVirtualCurrency(100);
				YouWin.instance.EndYouWin();
				Niddle.instance.TakeNeedleForward();
				StartCoroutine(Spining());
				SoundManager.instance.PlaySound(SoundManager.instance.sound_spin_running);
			}
		}
		else
		{
			if (!isBusy)
			{
				isBusy = true;
				Shaker.instance.Shake();
				ShowNotSufficientMsg();
				SoundManager.instance.PlaySound(SoundManager.instance.sound_NotEnoughRuby);
			}
		}
	}

	void ShowNotSufficientMsg()
	{
		Helper.instance.MoveTo(notSufficientMsgRect, notSufficientMsgVisiblePos, timeToShowMsg);
		Invoke("HideNotSufficientMsg", 2f);
	}

	void HideNotSufficientMsg()
	{
		// Leaves toward the mirrored side, so a hidden x of -600 gives a target x of 600; the
		// callback then snaps it back to the hidden spot and frees isBusy.
		Vector2 tempPos = new Vector2(-notSufficientMsgHiddenPos.x, notSufficientMsgHiddenPos.y);
		Helper.instance.MoveTo(notSufficientMsgRect, tempPos, timeToShowMsg, delegate
		 {
			 notSufficientMsgRect.anchoredPosition = notSufficientMsgHiddenPos;
			 isBusy = false;
		 });
	}

	IEnumerator Spining()
	{
		// amount is the angle in degrees turned each frame, and each frame it loses
		// amount*decrease*deltaTime while decrease falls 0.25 per second until clamped at 0.85.
		// For example, 45 at deltaTime 0.02 with decrease 0.95 drops by 0.855 to 44.145, and
		// falling from 45 to 0.1 takes about seven seconds.
		float amount = UnityEngine.Random.Range(40f, 50f);
		float selectedAmount = amount;

		float decrease = 0.95f;

		while (amount > 0.1f)
		{
			amount -= amount * decrease * Time.deltaTime;
			decrease -= (0.25f) * Time.deltaTime;
			decrease = Mathf.Clamp(decrease, 0.85f, 0.95f);

			// Past half the starting speed the needle is brought back, once per spin.
			if (amount < selectedAmount / 2)
			{
				CheckToActivateNeedle();
			}

			wheel.transform.RotateAround(centerOfRotation, axisOfRotation, amount);

			yield return null;
		}
		SpinEnd();
	}

	void CheckToActivateNeedle()
	{
		if (!isBringNeedleBackCalled)
		{
			isBringNeedleBackCalled = true;
			Niddle.instance.BringNeedleBack();
		}
	}

	void SpinEnd()
	{
		Niddle.instance.niddleResponsive = false;
		isBringNeedleBackCalled = false;
		Blink();
		SoundManager.instance.PlaySound(SoundManager.instance.sound_spin_stop);
	}

	void Blink()
	{
		// Casts 5 units straight down from the needle, hitting only layerMask layers, to find the
		// slice collider it rests on; the prize and renderer come from the slice that collider
		// links to.
		RaycastHit2D hit = Physics2D.Raycast(niddle.transform.position, Vector2.down, 5.0f, layerMask);

		CircleSliceCollider scriptRef = hit.collider.gameObject.GetComponent<CircleSliceCollider>();

		SpriteRenderer scriptRend = scriptRef.circleSlice.spriteRend;
		int prizeAmount = scriptRef.circleSlice.prizeAmount;

		Color from = scriptRend.color;

		StartCoroutine(Blinking(scriptRend, from, blinkColor, prizeAmount));
	}

	IEnumerator Blinking(SpriteRenderer rend, Color start, Color end, int prizeAmount)
	{
		// Three 0.2 s on/off cycles, 1.2 s in all, run before the spin flag clears and the prize
		// is paid.
		for (int i = 0; i < 3; i++)
		{
			rend.color = end;
			yield return Wait.WAIT_FOR_POINT_TWO_SECOND;
			rend.color = start;
			yield return Wait.WAIT_FOR_POINT_TWO_SECOND;
		}

		isFortuneWheelSpinning = false;
		// The prize number as text names the YouWin child to show.
		YouWin.instance.BeginYouWin(prizeAmount.ToString());
		GiveWinAmount(prizeAmount);
	}

	void GiveWinAmount(int prizeAmount)
	{
		CurrencyManager.instance.GiveVirtualCurrency(prizeAmount);
		AnalyticsService.ReportFortuneWheelWon(prizeAmount);
		SoundManager.instance.PlaySound(SoundManager.instance.sound_spin_youWin);
	}
}
