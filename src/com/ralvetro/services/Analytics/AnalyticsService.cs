/*
 * Sends Unity Analytics custom events. Every method shares one static dictionary as the parameter
 * buffer: it adds its key, sends, then clears. Facebook login and ad-remove purchase events are
 * sent at most once per device, using a PlayerPrefs flag; other names passed to Report go straight
 * through.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

namespace com.ralvetro.services.Analytics
{
    public static class AnalyticsService
    {
        private const string KEY_FB_LOGIN = "keyFBLogIn";
        private const string KEY_AD_REMOVE_PURCHASED = "keyAdRemovePurchased";

        /// <summary>
        /// Scores at or above this value are sent as Score_Above_Threshold, with no range.
        /// </summary>
        public const int maximumValidScore = 2000;

        /// <summary>
        /// Shared parameter buffer, so each method that adds a key clears it after sending. A key
        /// left behind would travel with the next event, and adding the same key again throws
        /// ArgumentException.
        /// </summary>
        static Dictionary<string, object> dict = new Dictionary<string, object>();

        public static void Report(string eventName)
        {
            if (eventName == "Facebook_Logged_In")
            {
                SendFacebookLoggedInEvent();
                return;
            }

            if (eventName == "Ad_Remove_Purchased")
            {
                SendAdRemovePurchasedEvent();
                return;
            }
            UnityEngine.Analytics.Analytics.CustomEvent(eventName, dict);
        }

        public static void ReportScore(int score)
        {
            if (score >= maximumValidScore)
            {
                UnityEngine.Analytics.Analytics.CustomEvent("Score_Above_Threshold", dict);
                return;
            }

            // Moves the score up to the next multiple of ten. For example, 57 becomes 3 + 57 = 60,
            // and 120, already a multiple, becomes 130.
            score = (10 - (score % 10)) + score;
            string range = "score_" + score;
            dict.Add("range", range);
            UnityEngine.Analytics.Analytics.CustomEvent("Score_Ranges", dict);
            dict.Clear();
        }

        public static void ReportCharacterPurchase(string characterName)
        {
            dict.Add("name", characterName);
            UnityEngine.Analytics.Analytics.CustomEvent("Character_Purchased_", dict);
            dict.Clear();
        }

        public static void ReportPlayWithCharacter(string characterName)
        {
            dict.Add("name", characterName);
            UnityEngine.Analytics.Analytics.CustomEvent("Played_With_Character_", dict);
            dict.Clear();
        }

        public static void ReportFortuneWheelWon(int wonAmount)
        {
            dict.Add("amount", wonAmount);
            UnityEngine.Analytics.Analytics.CustomEvent("Fortune_Wheel_Won", dict);
            dict.Clear();
        }

        public static void ReportGameMode(string mode)
        {
            dict.Add("mode", mode);
            UnityEngine.Analytics.Analytics.CustomEvent("Game_Mode", dict);
            dict.Clear();
        }

        private static void SendFacebookLoggedInEvent()
        {
            // PlayerPrefs keeps the flag across runs, so only the first call on a device sends the
            // event.
            if (PlayerPrefs.HasKey(KEY_FB_LOGIN))
                return;
            else
                PlayerPrefs.SetInt(KEY_FB_LOGIN, 1);

            UnityEngine.Analytics.Analytics.CustomEvent("Facebook_Logged_In", dict);
        }

        private static void SendAdRemovePurchasedEvent()
        {

            if (PlayerPrefs.HasKey(KEY_AD_REMOVE_PURCHASED))
                return;
            else
                PlayerPrefs.SetInt(KEY_AD_REMOVE_PURCHASED, 1);

            UnityEngine.Analytics.Analytics.CustomEvent("Ad_Remove_Purchased", dict);
        }
    }
}
