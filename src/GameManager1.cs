/*
 * Maps in-game button names to actions. Every click plays a sound. Pause freezes time and opens
 * the first dialogue child, and any other name restores normal time. Scene changes go by build
 * index, with Home going to scene 0.
 */
using UnityEngine.UI;
using UnityEngine;

using UnityEngine.Events;

public class GameManager1 : MonoBehaviour {


    public GameObject dialogues;
	public SoundManager sound_manager;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
 
	}

    public void ControlsHandling(string name)
    {
		sound_manager.ButtonClickSound ();
        if (name == "Pause")
        {
            Time.timeScale = 0f;
            dialogues.transform.GetChild(0).gameObject.SetActive(true);
        }

        else
        {
            // Time.timeScale is global and stays set across scene loads, so this reset keeps a
            // paused scale of 0 from carrying into the scene that the branches below load.
            Time.timeScale = 1f;
        }
        if (name == "Home")
        {
            
            Application.LoadLevel(0);
        }

        else if (name == "Restart")
        {
           
            // Restart loads the scene one build index before the current one, not the current
            // scene.
            Application.LoadLevel(Application.loadedLevel - 1);
        }

        else if (name == "Resume")
        {
            dialogues.transform.GetChild(0).gameObject.SetActive(false);
        }

        else if (name == "Next")
        {
          
            // Next raises the shared static level index and then loads the same scene as Restart.
            LevelSelection.current_level ++;
            Application.LoadLevel(Application.loadedLevel - 1);


        }

        else if (name == "Rate")
        {
            Application.OpenURL(ConsoliAds.Instance.RateUsURL());
            // Rate and Later both close the fifth dialogue child.
            dialogues.transform.GetChild(4).gameObject.SetActive(false);

        }

        else if (name == "Later")
        {
            dialogues.transform.GetChild(4).gameObject.SetActive(false);

        }
    }
}
