/*
 * On each enable, once the plugin has initialized, preloads the rewarded ad numbered index, and
 * shows it when asked, clearing the static isRewarded flag. While the object is enabled,
 * GiveReward listens for completion and sets the flag back.
 */
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

public class RewardedVideo : MonoBehaviour {

    public int index;
    

    void OnEnable()
    {
        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.LoadRewarded(index);        //For Preloading the Rewarded Video Ad
        }

        ConsoliAds.onRewardedVideoAdCompletedEvent += GiveReward;
       
    }
    public void showRewardedVideo()
    {
        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.ShowRewardedVideo(index);        //For showing the Rewarded Video Ad
            PluginsInitialization.isRewarded = false;
           
        }
    } 

    public void GiveReward()
    {
        if (!PluginsInitialization.isRewarded)
        {
            PluginsInitialization.isRewarded = true;
        }
    }
    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= GiveReward;
    }
}
