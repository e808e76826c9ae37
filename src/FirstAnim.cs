/*
 * Plays sound 3 on enable, swaps the car frame for the first base car's first child with changed
 * materials, then starts level 0 and stops sound 3.
 */
using UnityEngine;

public class FirstAnim : MonoBehaviour {


	public GameObject carFrame;

	public SoundManager sound_manager;

	// Use this for initialization
	void OnEnable () {

		// Overwrites the public field on every enable, so activatingLevel depends on OnEnable
		// having run.
		sound_manager = GameObject.FindGameObjectWithTag ("SoundManager").GetComponent<SoundManager> ();
		sound_manager.playSound (3);
	}

	void activaingPart()
	{

		carFrame.SetActive (false);
	
		GameManager.instance.baseCars [0].transform.GetChild (0).gameObject.SetActive (true);
		GameManager.instance.baseCars [0].transform.GetChild (0).GetComponent<ChangeMaterials> ().changeMaterials ();

	}

	public void activatingLevel()
	{

		GameManager.instance.activatingLevels (0);

		sound_manager.StopSound (3);
	
	}
}
