/*
 * Holds static ad state shared by the other scripts. isPluginInitialized becomes true when the
 * ConsoliAds success event fires, and those scripts check it before any ad call. isRemoveAds is
 * stored in PlayerPrefs rather than in a field.
 */
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;
public class PluginsInitialization : MonoBehaviour {
    /// <summary>
    /// Showing a rewarded video clears this, and a completion handler sets it back to true.
    /// </summary>
    public static bool isRewarded = false;
    public static bool isConsent = false;
    public static bool isPluginInitialized = false;
    void Awake()
    {
        RegisterEvents();
    }
    void RegisterEvents()
    {
        ConsoliAds.onConsoliAdsInitializationSuccess += onConsoliAdsInitialization;   //For showing all the ADs only when all the plugins are completely implemented
    }
    void OnDestroy()
    {
        ConsoliAds.onConsoliAdsInitializationSuccess -= onConsoliAdsInitialization;
    }
    void onConsoliAdsInitialization()
    {
        isPluginInitialized = true;
        Debug.Log("Plugins Initialized Successfully.....!!!");
    }
    public static bool isRemoveAds
    {
        // Defaults to 0, so ads stay on when the key was never saved.
        get { return PlayerPrefs.GetInt("RemoveAds", 0) == 1; }
        set { PlayerPrefs.SetInt("RemoveAds", (value == true) ? 1 : 0); }
    }
}
