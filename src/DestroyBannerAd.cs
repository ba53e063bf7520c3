using UnityEngine;
using EasyMobile;

public class DestroyBannerAd : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Runs once when this object starts, so any banner shown earlier is removed.
        Advertising.DestroyBannerAd();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
