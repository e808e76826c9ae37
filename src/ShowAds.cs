/*
 * Shows the interstitial ad numbered index on every enable and on each TestingAd call, but only
 * once the plugin has initialized and while ads are not removed.
 */
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

public class ShowAds : MonoBehaviour {

    public int index;
    void OnEnable()
    {
        if (PluginsInitialization.isPluginInitialized)
        {
            if (!PluginsInitialization.isRemoveAds)
            {
                ConsoliAds.Instance.ShowInterstitial(index);        //For Showing Interstital Ad
            }
        }
    }

    public void TestingAd()
    {

        Debug.Log("222222222222222222222222222222222222222222222222222");
        if (PluginsInitialization.isPluginInitialized && !PluginsInitialization.isRemoveAds)
        {
            Debug.Log("11111111111111111111111111111111");

            ConsoliAds.Instance.ShowInterstitial(index);        //For Showing Interstital Ad
           
        }

    }
}
