/*
 * Counts loads of this scene in a static counter and shows a Unity ad on every third load, after
 * starting the ads service where supported.
 */
using UnityEngine;
using UnityEngine.Advertisements;

using UnityEngine.UI;

//UnityADS Test - Will run an ad every 3 loads of this scene

public class AdvertisementTest : MonoBehaviour
{
    public static int counterForAds = counterReset;
    const int counterReset = 3;

    void Awake ()
    {
        if (Advertisement.isSupported) {
            Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
        }
    }

    void Start () {
        // The counter is static, so it survives scene reloads: 3 drops to 2, then 1, then 0 on the
        // third load.
        counterForAds --;

        //Ad will appear
        if (counterForAds <= 0) {
            resetCounter();
            ShowOptions options = new ShowOptions();
            options.resultCallback = result => {
            };
            Advertisement.Show(null, options);
        }


    }

    public static void resetCounter() {
        counterForAds = counterReset;
    }
}
