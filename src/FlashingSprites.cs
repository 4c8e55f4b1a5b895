/*
 * Swaps every SpriteRenderer under rootObject, or under this object, between the shared color and
 * default materials. Flash shows the color for the shared duration. CustomFlash uses its own
 * duration and, with keepFlashing, toggles every duration until StopFlashing. When the timer ends
 * without keepFlashing, Update restores the default material and disables the component.
 */
using UnityEngine;

public class FlashingSprites : MonoBehaviour {

	public Transform rootObject;
	SpriteRenderer[] sprites;

	float flashDuration;

	void Awake()
	{	
		UpdateSprites ();
	}

	/// <summary>
	/// The timer starts at 1, so with no flash requested the first Update after one second resets
	/// the materials and turns the component off.
	/// </summary>
	float timer = 1f;
	bool white = true;

	bool keepFlashing;
	void Update()
	{
		if (Time.time > timer) {
		
			// The cached renderers are refreshed when any of them has been destroyed.
			if (System.Array.Exists (sprites, s => s == null)) {
				UpdateSprites ();
			}

			if (keepFlashing) {
				
					if (white) {
					
						for (int p = 0; p < sprites.Length; p++) {
							sprites [p].material = Overseer.overseer.flashing.colorMaterial;
						}
						white = false;
					} else {
						for (int p = 0; p < sprites.Length; p++) {
							sprites [p].material = Overseer.overseer.flashing.defaultMaterial;
						}
						white = true;
					}
			

				timer = Time.time + flashDuration;

			} else {
				enabled = false;
			
				for (int p = 0; p < sprites.Length; p++) {
					sprites [p].material = Overseer.overseer.flashing.defaultMaterial;
				}
			}
		
		}
	}

	public void Flash()
	{
		enabled = true;
		
		timer = Time.time + Overseer.overseer.flashing.flashDuration;

		for (int p = 0; p < sprites.Length; p++) {
			if (sprites[p])
				sprites [p].material = Overseer.overseer.flashing.colorMaterial;
		}
		
	}

	public void CustomFlash(float duration, bool keepFlashing = false)
	{

		this.keepFlashing = keepFlashing;
		flashDuration = duration;

		enabled = true;

		timer = Time.time + duration;

		for (int p = 0; p < sprites.Length; p++) {
			if (sprites[p])
				sprites [p].material = Overseer.overseer.flashing.colorMaterial;
		}
		

		
	}

	public void StopFlashing()
	{
		// This only clears the flag; the default material returns at the next timer expiry.
		keepFlashing = false;
	}

	public void UpdateSprites()
	{
		if (rootObject == null) {
			sprites = GetComponentsInChildren<SpriteRenderer> ();
		} else {
			sprites = rootObject.GetComponentsInChildren<SpriteRenderer> ();
		}

	}
}
