using UnityEngine;

public class GameController : MonoBehaviour
{
    public static GameController instance;

    int countRound;

    private void Awake()
    {
        MakeInstance();
    }

    private void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Called at the end of every round; every third round asks for an interstitial ad.
    /// </summary>
    public void func_CountAds()
    {
        countRound++;
        if (countRound % 3 == 0)
        {
            Ads.ShowInterstitial();
        }
    }
}
