using UnityEngine;

/// <summary>
/// The car's painted material.
/// </summary>
public class ObjectColor : MonoBehaviour {

	public Material m_material;

	public void OnSetColor(Color color)
	{
		m_material.color = color;
	}
}
