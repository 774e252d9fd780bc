// Stand-in for the Android host of the game: the activity and its ad SDK, which these machines
// lack. It prints each ad it is asked for, reports a watched rewarded video back to the game and
// ends the program when asked to quit.
using System;
using System.Linq;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static readonly Activity currentActivity = new Activity();
        /// <summary>Set when the game asked the host to quit; the host's loop ends on it.</summary>
        public static bool quit;

        /// <summary>Calls a method of the game by GameObject name, as the Java side does.</summary>
        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            foreach (GameObject g in Engine.objects.Where(g => g.name == gameObjectName).ToList()) Engine.Message(g, methodName, message);
        }
    }

    public class Activity
    {
        static void Show(string what) => Console.WriteLine("[host] " + what);

        public void UShowBanner() => Show("banner shown");
        public void UCloseBanner() => Show("banner closed");
        public void UShowInterstitialAd(int id) => Show("interstitial ad " + id);
        public void UShowInterstitialAd2(int id) => Show("second interstitial ad " + id);
        public void UShowNativeInterstitialAd(int id) => Show("native interstitial ad " + id);
        public void UShowMultipleNativeInterstitialAd(int id) => Show("multiple native interstitial ad " + id);

        public void UShowReward(int id)
        {
            Show("rewarded video " + id + " watched");
            UnityPlayer.UnitySendMessage("adsShow", "Success", "");
        }

        public bool UBackPressed(object activity) => false;

        public void UQuitGame(object activity)
        {
            Show("quit");
            UnityPlayer.quit = true;
        }

        public string getChannel() => "oppo";
        public void showToast(string msg) => Show("toast: " + msg);
    }
}
