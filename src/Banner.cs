/*
 * On every enable, once the ad plugin has initialized and ads are not removed, shows banner 0 if
 * isBanner is set and hides the banner otherwise; before initialization it does nothing.
 */
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

public class Banner : MonoBehaviour {
    public bool isBanner = false;

    void OnEnable()
    {   
        if (PluginsInitialization.isPluginInitialized)
        {
            if (!PluginsInitialization.isRemoveAds)
            {
                if (isBanner)
                {
                    ConsoliAds.Instance.ShowBanner(0);              //For Showing Banner
                }
                else
                {
                    ConsoliAds.Instance.HideBanner();
                }
            }
        }
        
    }
}
