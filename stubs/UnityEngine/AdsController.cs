// Stand-in for the ad network (no ads can be shown here): an interstitial is only printed and
// counted; a rewarded video is printed and reported watched to the end.
using System;

public class AdsController
{
    static AdsController instance;

    public delegate void OnVideoFinished();

    public OnVideoFinished onVideoFinished;

    // The host's view: how many interstitials would have shown.
    public int largeBannersShown;

    public static AdsController Instance() => instance ??= new AdsController();

    internal static void Reset() => instance = null;

    public void TryToShowLargeBanner()
    {
        largeBannersShown++;
        Console.WriteLine("Ad: an interstitial would show here");
    }

    public void TryToShowVideoBanner()
    {
        Console.WriteLine("Ad: a rewarded video would play here; reported watched to the end");
        onVideoFinished?.Invoke();
    }
}
