/*
 * Holds the player's particle effects for other scripts to play.
 */
using UnityEngine;

public class PlayerParticles : MonoBehaviour {

	public ParticleSystem weaponCrateCollected;
	public ParticleSystem debrisCollected;
	public ParticleSystem deathParticle;
}
