/*
 * At Start, sets this particle system's renderer to the configured sorting layer name and order.
 */
using UnityEngine;

public class ParticleLayer : MonoBehaviour {

	public string layerName;
	public int layerID;

	void Start ()
	{
		Renderer r = GetComponent<ParticleSystem>().GetComponent<Renderer>();
		r.sortingLayerName = layerName;
		r.sortingOrder = layerID;
	}
}
