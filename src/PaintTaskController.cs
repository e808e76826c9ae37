/*
 * Runs the car-paint task. CarPaintActivate starts the arm animations, tinted spray particles and
 * sound, and fades the car material toward playerColor. CarPaintDeactivate stops all of these,
 * hides the paint object and moves GameManager on to its next task. The paintComplete flag lets
 * deactivation end the fade early.
 */
using UnityEngine.UI;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class PaintTaskController : MonoBehaviour {

	public GameObject CarPaintObj;
	public GameObject CarPaintButton;
	public Animation[] PaintAnimatedArms;
	public ParticleAnimator[] PaintSprayParticleAnimator;
	[HideInInspector]
	public Color playerColor;
	public GameObject SpraySound;
	public ObjectColor m_objectColor;
	bool paintComplete;

	public SoundManager sound_manager;

	void OnEnable()
	{
		sound_manager.StopSound (6);
	}
	public void ActivateTask()
	{
		Debug.Log ("WER");
		CarPaintObj.SetActive (true);
		CarPaintButton.SetActive (true);
	}

	

	public void CarPaintActivate()
	{

		Debug.Log ("CarPaintActivate");
		CarPaintButton.SetActive (false);
		for(int i=0; i<PaintAnimatedArms.Length;i++)
		{
			PaintAnimatedArms [i].enabled = true;
			PaintAnimatedArms [i].Play ();
		}
		for(int i=0; i<PaintSprayParticleAnimator.Length;i++)
		{
			PaintSprayParticleAnimator [i].gameObject.SetActive(true);
			SetPaintSprayColor (PaintSprayParticleAnimator [i]);
		}
		SpraySound.SetActive (true);
		
		// Reset before the coroutine starts; a true value left over from an earlier deactivation
		// would end the fade loop at once.
		paintComplete = false;
		StartCoroutine (ChangeColor ());
	}

	public void CarPaintDeactivate()
	{
		for(int i=0; i<PaintAnimatedArms.Length;i++)
		{
			PaintAnimatedArms [i].enabled = false;
		}
		for(int i=0; i<PaintSprayParticleAnimator.Length;i++)
		{
			PaintSprayParticleAnimator [i].gameObject.SetActive(false);
		}
		SpraySound.GetComponent<AudioSource>().Stop ();
		PaintPaletDEActivate ();
		paintComplete = true;
		GameManager.instance.currentTask++;
		GameManager.instance.activatingTasks ();
		sound_manager.StopSound (6);
	}

	public void SetPaintSprayColor(ParticleAnimator m_particleAnim)
	{
		// Only the RGB is replaced, because each alpha is copied from the particle's existing
		// colorAnimation; entries 0 to 4 are read, so that array needs at least five.
		Color[] colorArray = new Color[]{ playerColor, playerColor, playerColor, playerColor, playerColor };
		for (int i = 0; i < colorArray.Length; i++) {
			colorArray[i].a = m_particleAnim.colorAnimation [i].a;
		}
		m_particleAnim.colorAnimation = colorArray;
	}
	IEnumerator ChangeColor()
	{
		// Each frame closes 1.5% of the remaining gap, so a red channel going from 0 to 1 reads
		// 0.015 and then about 0.0298. The loop also ends when paintComplete is set, and the call
		// after it snaps to playerColor either way.
		while(m_objectColor.m_material.color != playerColor && !paintComplete)
		{
			SetPlayerColor (Color.Lerp (m_objectColor.m_material.color, playerColor, 0.015f));
			yield return 0;
		}

		SetPlayerColor (playerColor);
		Debug.Log ("color changed");
	}

	public void PaintPaletDEActivate()
	{
		CarPaintObj.SetActive (false);
	}

	public void SetPlayerColor(Color m_Color)
	{
		m_objectColor.OnSetColor (m_Color);
	}


}
