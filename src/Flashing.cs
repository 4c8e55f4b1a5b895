/*
 * Holds the shared flash materials and duration, published through Overseer in Start.
 */
using UnityEngine;

//Only one - used globally.
public class Flashing : MonoBehaviour
{
	public Material defaultMaterial;
	public Material colorMaterial;
	public float flashDuration;

	void Start()
	{
		Overseer.overseer.flashing = this;
	}
}
