/*
 * Clears a TrailRenderer's trail each time the object is enabled, so no trail from before the
 * enable is drawn. OnEnable sets the trail time to 0, waits for the end of the frame, then
 * restores the time read in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrailRendererHelper : MonoBehaviour
{
	protected TrailRenderer mTrail;
	protected float mTime;
	
	void Awake()
	{
		mTrail = gameObject.GetComponent<TrailRenderer>();
		// Without a TrailRenderer, the component does nothing on enable.
		if( null == mTrail ) {
			return;
		}
		mTime = mTrail.time;
	}

	void OnEnable()
	{
		if( null == mTrail ) {
			return;
		}
		StartCoroutine( ResetTrails() );
	}
	
	IEnumerator ResetTrails()
	{
		mTrail.time = 0.0f;
		yield return new WaitForEndOfFrame();
		mTrail.time = mTime;
	}
}
