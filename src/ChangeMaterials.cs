using UnityEngine;

/// <summary>
/// Gives the car model's renderer the materials set here.
/// </summary>
public class ChangeMaterials : MonoBehaviour {

	public Material[] materials;

	public void changeMaterials()
	{
		GetComponent<Renderer> ().materials = materials;
	}
}
