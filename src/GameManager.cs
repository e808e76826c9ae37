using UnityEngine;

/// <summary>
/// Runs the garage: shows the level picked on the map, then its tasks one at a time, then the
/// level-complete dialog.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager instance;

	public GameObject[] baseCars;
	public GameObject[] levels;
	public GameObject[] tasks;
	public GameObject levelComplete;
	public int currentTask;

	void Awake()
	{
		instance = this;
	}

	public void activatingLevels(int task)
	{
		for (int i = 0; i < levels.Length; i++) {
			levels [i].SetActive (i == LevelSelection.current_level);
		}
		currentTask = task;
		activatingTasks ();
	}

	public void activatingTasks()
	{
		for (int i = 0; i < tasks.Length; i++) {
			tasks [i].SetActive (i == currentTask);
		}
		// Past the last task the level is complete.
		if (currentTask >= tasks.Length) {
			levelComplete.SetActive (true);
		}
	}
}
