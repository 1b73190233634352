// Stand-ins for the ad SDKs (WLSDKManager, ZENDAZAManager), which can't be had here and show no ads:
// each call says what it was asked, and the helper banner's state is kept.
using System;

public class WLSDKManager
{
    public static WLSDKManager Instance { get; } = new WLSDKManager();

    public void ShowNativeInterstitial() => Console.WriteLine("WLSDKManager: native interstitial asked for");
}

public class ZENDAZAManager
{
    public static ZENDAZAManager Instance { get; } = new ZENDAZAManager();

    // The SDK's switch for the chest; SHOW_TREASURE_CHEST=0 in the environment turns it off.
    public bool isShowTreasureChest = Environment.GetEnvironmentVariable("SHOW_TREASURE_CHEST") != "0";
    public bool isHelperBannerShown { get; private set; }

    public void ShowHelperBannerView()
    {
        isHelperBannerShown = true;
        Console.WriteLine("ZENDAZAManager: helper banner shown");
    }

    public void HideHelperBanner()
    {
        isHelperBannerShown = false;
        Console.WriteLine("ZENDAZAManager: helper banner hidden");
    }
}
