/*
 * Handles main-menu button names after a click sound: Play loads the next scene, two names open
 * URLs from the ad plugin, Setting and Exit open dialogues 0 and 1, and Cancel closes every
 * dialogue.
 */
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;
public class MainMenu : MonoBehaviour
{

   public  SoundManager sound_manager;

    public GameObject[] dialogues;
	
	void Awake()
	{
        // isRemoveAds is backed by this same RemoveAds key, so the assignment stores back the 1 it
        // just read.
        if(PlayerPrefs.GetInt("RemoveAds")==1)
        {
            PluginsInitialization.isRemoveAds = true;
        }
	}
	// Use this for initialization
	void Start () {
		   }
	

	public void ControlsHandling(string name)
	{
		sound_manager.ButtonClickSound ();
		if (name == "Play") {

			Application.LoadLevel (Application.loadedLevel + 1);
		} 
		else if (name == "MoreApp") 
		{
			Application.OpenURL (ConsoliAds.Instance.MoreFunURL());
		} 
		else if (name == "Rate") 
		{
			Application.OpenURL (ConsoliAds.Instance.RateUsURL());
		} 
				
		else if (name == "Setting") {
			dialogues [0].SetActive (true);
		} 
				
		else if (name == "Exit") {
			dialogues [1].SetActive (true);
		} 
				
		else if (name == "Quit") {
			Application.Quit ();
		} 
				
		else if (name == "Cancel") {
			DeactivePanel ();
		}
	}
			
	void DeactivePanel()
	{
		for (int i = 0; i < dialogues.Length; i++) {
			dialogues [i].SetActive (false);
		}
	}
}
