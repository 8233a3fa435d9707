// Stand-in for the ConsoliGSS ads and analytics service: no ad is shown; each call prints one
// line. A rewarded video has nothing to play, so it is reported finished at once through
// ConsoliAds.onRewardedVideoAdCompletedEvent.
using System;

public static class ConsoliGSSUtills
{
    public static void logScreen(string screen) => Console.WriteLine("[ads] log screen: " + screen);
    public static void showAd(int place) => Console.WriteLine("[ads] interstitial " + place + " (none shown)");
    public static void showBanner() => Console.WriteLine("[ads] banner shown");
    public static void hideBanner() => Console.WriteLine("[ads] banner hidden");
    public static void removeAds() => Console.WriteLine("[ads] ads removed");
    public static void SendEmail(string subject) => Console.WriteLine("[ads] send email: " + subject);

    public static void showRewardedVideo()
    {
        Console.WriteLine("[ads] rewarded video finished");
        ConsoliAds.onRewardedVideoAdCompletedEvent?.Invoke();
    }
}

public static class ConsoliAds
{
    public static Action onRewardedVideoAdCompletedEvent;
}

namespace ConsoliGSS.ads
{
    /// <summary>The scripts import this namespace; nothing in it is called.</summary>
    public static class AdNetworks { }
}
