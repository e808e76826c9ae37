/*
 * Keeps the consent panel up while UserConsent reads 0, which is its default when unsaved; after
 * that, enabling hides the panel and initializes the ad plugin directly. Ok records consent,
 * initializes the plugin and hides the panel.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Advertisements;
public class UserConsent : MonoBehaviour {

    void OnEnable()
    {
        if (PlayerPrefs.GetInt("UserConsent") == 0)
        {
            gameObject.SetActive(true);

        }
        
        else
        {
            gameObject.SetActive(false);
            ConsoliAds.Instance.initialize(true);
        }
    }
    public void PrivacyPolicy()
    {
        Application.OpenURL("http://www.sampleapps.example/privacypolicy.html");
    }
    public void Ok()
    {
		PluginsInitialization.isConsent = true;
        ConsoliAds.Instance.initialize(true);
        gameObject.SetActive(false);
        PlayerPrefs.SetInt("UserConsent",1);
    }
    
	
}
