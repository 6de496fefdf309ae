using UnityEngine;


using System.Collections.Generic;
using UnityEngine.Analytics;

namespace com.ralvetro.services.Analytics
{
    using Analytics = UnityEngine.Analytics.Analytics;
    public static class AnalyticsService
    {
        private const string KEY_FB_LOGIN = "keyFBLogIn";
        private const string KEY_AD_REMOVE_PURCHASED = "keyAdRemovePurchased";
        /// <summary>
        /// One shared parameter dictionary is reused by every report, so each one that adds keys
        /// clears it afterwards.
        /// </summary>
        private static Dictionary<string, object> dict = new Dictionary<string, object>();
        public const int maximumValidScore = 2000;

        //reports event and attaches custom params, if any to said event;
        public static void Report(string eventName)
        {
            if (eventName == "Facebook_Logged_In")
            {
                SendFacebookLoggedInEvent();
            }
            else if (eventName == "Ad_Remove_Purchased")
            {
                SendAdRemovePurchasedEvent();
            }
            else
            {
                // Generic events send the shared dictionary as it is, which should be empty here.
                Analytics.CustomEvent(eventName, dict);
            }
        }

        //Scores above 2000 reported as "Score_Above_Threshold". Scores below 2000 users reported as "score_"+nearest range.
        public static void ReportScore(int score)
        {
            //Score above threshold
            if (score >= maximumValidScore)
            {
                Analytics.CustomEvent("Score_Above_Threshold", dict);
            }
            else
            {
                //Score within limit
                int rem = 10 - score%10 ;

                score = rem + score;

                string eventName = "score_" + score;

                // Add throws on a duplicate key, so a failure before Clear would break every later
                // report that uses this key.
                dict.Add("range", eventName);

                Analytics.CustomEvent("Score_Ranges", dict);
                dict.Clear();
            }
        }

        // characterName is the name of character purchased
        public static void ReportCharacterPurchase(string characterName)
        {
            dict.Add("name", characterName);

            Analytics.CustomEvent("Character_Purchased_", dict);
            dict.Clear();
        }

        // character name is that of the character play the game with
        public static void ReportPlayWithCharacter(string characterName)
        {
            dict.Add("name", characterName);

            Analytics.CustomEvent("Played_With_Character_", dict);
            dict.Clear();
        }

        public static void ReportFortuneWheelWon(int wonAmount)
        {
            dict.Add("amount", wonAmount);
            Analytics.CustomEvent("Fortune_Wheel_Won", dict);
            dict.Clear();
        }

        public static void ReportGameMode(string mode)
        {
            dict.Add("mode", mode);
            Analytics.CustomEvent("Game_Mode", dict);
            dict.Clear();
        }

        private static void SendFacebookLoggedInEvent()
        {
            if (PlayerPrefs.HasKey(KEY_FB_LOGIN)) //already sent event so no need to do it again.
            {
                return;
            }
            // The PlayerPrefs flag makes this event fire once per install, even across launches.
            PlayerPrefs.SetInt(KEY_FB_LOGIN, 1);
            Analytics.CustomEvent("Facebook_Logged_In", dict);
        }

        private static void SendAdRemovePurchasedEvent()
        {
            if (PlayerPrefs.HasKey(KEY_AD_REMOVE_PURCHASED)) //already sent event so no need to do it again.
            {
                return;
            }
            PlayerPrefs.SetInt(KEY_AD_REMOVE_PURCHASED, 1);
            Analytics.CustomEvent("Ad_Remove_Purchased", dict);
        }
    }
}
