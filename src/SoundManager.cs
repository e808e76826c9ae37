using UnityEngine;

/// <summary>
/// The scene's sounds by index; index 0 is the button click. FirstAnim finds it by the tag
/// "SoundManager".
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioSource[] sounds;

	public void playSound(int index)
	{
		sounds [index].Play ();
	}

	public void StopSound(int index)
	{
		sounds [index].Stop ();
	}

	public void ButtonClickSound()
	{
		playSound (0);
	}
}
