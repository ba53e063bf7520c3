// Stand-in for the EasyMobile runtime (ads, the phone's share sheet and native alert), not rebuilt:
// it prints what would be shown or shared. The host presses an alert's button with
// NativeUI.PressButton. The types that src/EasyMobile only names are empty.
using System;
using System.IO;

namespace EasyMobile
{
    public static class Advertising
    {
        static bool interstitialReady;

        public static void LoadInterstitialAd()
        {
            interstitialReady = true;
            Console.WriteLine("[ads] interstitial loaded");
        }

        public static bool IsInterstitialAdReady() => interstitialReady;

        public static void ShowInterstitialAd()
        {
            interstitialReady = false;
            Console.WriteLine("[ads] interstitial shown");
        }

        public static void DestroyBannerAd() => Console.WriteLine("[ads] banner destroyed");
    }

    public static class Sharing
    {
        public static void ShareURL(string url, string subject = "") => Console.WriteLine("[share] url " + url);

        public static void ShareImage(string imagePath, string message, string subject = "")
        {
            string file = File.Exists(imagePath) ? new FileInfo(imagePath).Length + " bytes" : "missing";
            Console.WriteLine($"[share] image {imagePath} ({file}) \"{message}\"");
        }
    }

    public class NativeUI
    {
        public class AlertPopup
        {
            public event Action<int> OnComplete;

            internal void Press(int button) => OnComplete?.Invoke(button);
        }

        static AlertPopup open;

        public static AlertPopup Alert(string title, string message, string button)
        {
            Console.WriteLine($"[alert] {title} / {message} / [0] {button}");
            return open = new AlertPopup();
        }

        /// <summary>The host presses button N of the open alert.</summary>
        public static void PressButton(int button)
        {
            AlertPopup alert = open;
            open = null;
            alert?.Press(button);
        }
    }

    public class AnimatedClip { }

    public class SavedGame { }

    public class NotificationsSettings { }

    public class NotificationContent { }

    public class NotificationRequest { }

    public class LocalNotification { }

    public class RemoteNotification { }

    public class NativeNotificationHandler { }
}
