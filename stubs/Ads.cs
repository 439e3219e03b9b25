// Ad stand-in (no ad network, no ad SDK): the game names none, so an interstitial request is
// only counted and written through Debug.Log.
public static class Ads
{
    public static int interstitialsRequested;

    public static void ShowInterstitial()
    {
        interstitialsRequested++;
        UnityEngine.Debug.Log("Ad: interstitial requested");
    }
}
