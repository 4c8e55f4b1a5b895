/*
 * Each physics step, turns the player about its pivot by the device's sideways tilt, shaped by a
 * power curve. Move is also public, so other code, such as the menu slide, turns the player
 * directly.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	public float movingSpeed;
	public Transform playerCog;
	public float cogSpeedMod;

	public float speedMod = 1f;
	public float clampPow = 1f;
	public float clampSize = 1f;

	void FixedUpdate ()
	{
		float threshold = 0f;
		float tiltScale = 100f;
		// The tilt magnitude is capped at clampSize and then scaled by 100.
		float turnStep = tiltScale*Mathf.Clamp(Mathf.Abs(Input.acceleration.x), -clampSize, clampSize);
		// Simplified, the curve is 100·a^p. For example, a tilt of 0.5 with clampPow 2 gives 25,
		// which is then scaled by speedMod, movingSpeed and deltaTime.
		turnStep = Mathf.Pow (turnStep, clampPow) / (Mathf.Pow (tiltScale, clampPow) / tiltScale) * speedMod * movingSpeed * Time.deltaTime;

		// threshold is reused here as the turn angle: a tilt of x ≥ 0 turns by minus twice the
		// step, and a negative tilt by plus twice the step.
		if (Input.acceleration.x >= threshold){
			threshold = -turnStep*2;
		}
		else {
			threshold = turnStep*2;
		}
		Move(threshold);
    }

    public void Move (float angle)
	{
		transform.localEulerAngles += new Vector3(0f, 0f, angle);
		// The cog turns by the same angle scaled by cogSpeedMod, so the two drift apart unless
		// cogSpeedMod is 1.
		playerCog.localEulerAngles += new Vector3(0f, 0f, angle*cogSpeedMod);
    }

    public void SetInPosition (float eulerZ)
	{
		transform.localEulerAngles = new Vector3(0f, 0f, eulerZ);
		playerCog.localEulerAngles = new Vector3(0f, 0f, eulerZ);
    }

    public void Config (float speedMod, float clampSize, float clampPow) {
    	this.speedMod = speedMod;
    	this.clampPow = clampPow;
    	this.clampSize = clampSize;
    }

	public void Death ()
	{
		enabled = false;
	}
}
