/*
 * Checks language switching, missing-text lookups, the Facebook buttons and the gift notice.
 * Facebook results are read back from captured log output: xUnit builds a new instance per test,
 * so each test starts its own capture in the constructor, and Events returns only the lines
 * written since its last call.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Language, Facebook, gifts and the fight pop-up.</summary>
public class SocialTests : GameTest
{
	/// <summary>
	/// Events empties this after each read, so every call sees only new results.
	/// </summary>
	readonly StringWriter log;

	public SocialTests() => log = CaptureLog();

	/// <summary>The Facebook results logged since the last call.</summary>
	FB_EVENTS[] Events()
	{
		const string prefix = "Facebook event: ";
		// Only lines starting with the prefix count; the rest of each is parsed by name as an
		// FB_EVENTS value, and an unknown name makes Enum.Parse throw.
		string[] lines = log.ToString().Split(Environment.NewLine);
		log.GetStringBuilder().Clear();
		return lines.Where(l => l.StartsWith(prefix)).Select(l => Enum.Parse<FB_EVENTS>(l.Substring(prefix.Length))).ToArray();
	}

	[Fact]
	public void AChosenLanguageChangesTheTextsAndIsKept()
	{
		Load((int)Navigation.LEVEL.LANGUAGE);
		Assert.Equal("Language", TextOf("language"));
		// Choosing Turkish retranslates the open screen at once, marks its button selected and
		// English deselected, and stores the choice under the language key.
		Do("click Turkish");
		Assert.Equal("Dil", TextOf("language"));
		Assert.Equal("language_selected", Get("Turkish/Button_Background").GetComponent<Image>().sprite.name);
		Assert.Equal("language_deselected", Get("English/Button_Background").GetComponent<Image>().sprite.name);

		Do("click Home");
		Run(0.1f);
		Assert.Equal("Skor 0m", TextOf("Score"));
		Assert.Equal(new[] { "Paylaş", "Dil", "Ana sayfa" }, new[] { "share", "language", "home" }.Select(TextOf));
		Assert.Equal("Turkish", PlayerPrefs.GetString("language"));
	}

	[Fact]
	public void AKeyTheLanguageLacksReadsAsTheKey()
	{
		Assert.Equal("OK", Localize.Instance.GetTextValue("ok"));
		// A missing key, and every key of an unknown language, reads back as the key itself.
		Assert.Equal("no_such_text", Localize.Instance.GetTextValue("no_such_text"));
		Localize.Instance.ChangeLanguage("Klingon");
		Assert.Equal("ok", Localize.Instance.GetTextValue("ok"));
		Assert.Equal("just_managed_a_score", Localize.GetMemberName(() => Messages.just_managed_a_score));
	}

	[Fact]
	public void TheFacebookRowLogsInSharesGiftsChallengesInvitesAndListsScores()
	{
		Stats.UpdateStats(42, 0, 5);
		Load(Scenes.GamePlay);
		Run(1);
		// Seven buttons give eight results because the scores button reports both friend scores
		// and the friend list; only the tester's score, 42, is listed.
		foreach (string button in new[] { "FBLogin", "FBSendScore", "FBScores", "FBShare", "FBGift", "FBChallenge", "FBInvite" }) Do("click " + button);

		Assert.Equal(new[] { FB_EVENTS.LOGIN_SUCCESS, FB_EVENTS.SCORE_SEND_SUCCESS, FB_EVENTS.FRIEND_SCORE_SUCCESS, FB_EVENTS.FRIEND_LIST_SUCCESS,
			FB_EVENTS.SHARE_SUCCESS, FB_EVENTS.GIFT_SEND_SUCCESS, FB_EVENTS.CHALLENGE_SUCCESS, FB_EVENTS.INVITE_SUCCESS }, Events());
		Assert.Single(UnityEngine.Analytics.Analytics.Events, e => e.name == "Facebook_Logged_In");
		Assert.Equal("Tester", TextOf("FBScore0Name"));
		Assert.Equal(42, Get("FBScore0").GetComponent<DataFB>().score);
		Assert.False(Shown("FBScore1"));
	}

	[Fact]
	public void AScoreIsSentOnlyWhenItBeatsTheOneFacebookHoldsAndNothingWorksLoggedOut()
	{
		Load(Scenes.GamePlay);
		Run(0.1f);
		// Logged out, both calls fail; logged in, 10 is sent, a second 10 fails as it does not
		// beat the held score, and 11 succeeds.
		FBManager.Instance.SendScore(10);
		FBManager.Instance.SendGift();
		Assert.Equal(new[] { FB_EVENTS.SCORE_SEND_FAILED, FB_EVENTS.GIFT_SEND_FAILED }, Events());

		FBManager.Instance.LogInFB();
		FBManager.Instance.SendScore(10);
		FBManager.Instance.SendScore(10);
		FBManager.Instance.SendScore(11);
		Assert.Equal(new[] { FB_EVENTS.LOGIN_SUCCESS, FB_EVENTS.SCORE_SEND_SUCCESS, FB_EVENTS.SCORE_SEND_FAILED, FB_EVENTS.SCORE_SEND_SUCCESS }, Events());
	}

	[Fact]
	public void AReceivedGiftPopsUpAfterItsDelayAndTheFightPopUpStaysHidden()
	{
		Load(Scenes.GamePlay);
		GiftNotification.Instance.ShowGiftNotif("Ann", null, 5);
		// The gift notice is still hidden after 2.5 seconds but up after 3.5, showing the sender
		// and the star count.
		Run(2.5f);
		Assert.False(Shown("GiftUserName"));
		Run(1);
		Assert.Equal("Ann", TextOf("GiftUserName"));
		Assert.Equal("5", TextOf("GiftStars"));
		Assert.Equal(new[] { FB_EVENTS.GIFT_RECEIVE_SUCCESS }, Events());
		Do("click GiftClose");
		Run(0.1f);
		Assert.False(Shown("GiftUserName"));
		Assert.False(Shown("FightPopup"));
	}
}
