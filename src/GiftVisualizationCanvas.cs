/*
 * Forwards the gift button press to its GiftVisualization. When the press is accepted, it plays
 * the opening sound and removes the canvas object.
 */
using UnityEngine;

public class GiftVisualizationCanvas : MonoBehaviour {

	public GameObject canvas;

	public GiftVisualization giftVisualization {get; set;}

	public void StartGiftSequence(){
		if (giftVisualization.ButtonPressed()) {
			SfxManager.instance.giftOpening.Play();
			Destroy(canvas);
		}
	}
}
