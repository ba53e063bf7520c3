/*
 * Loads an interstitial ad when the object starts, then polls each frame and shows it once, as
 * soon as it reports ready.
 */
using UnityEngine;
using EasyMobile;

public class IstertialAdManager : MonoBehaviour
{
    private bool flag;
    void Start()
    {
        Advertising.LoadInterstitialAd();
        flag = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (flag)
        {
            bool isInterstitialAdReady = Advertising.IsInterstitialAdReady();
            if (isInterstitialAdReady)
            {
                Advertising.ShowInterstitialAd();
                flag = false;
            }
        }
    }
}
