/*
 * Coin pickup. Touching the player plays the coin sound and the debris particle if present, adds
 * amount to the session's money, counts the coin, logs elapsed seconds to analytics and destroys
 * the object. Touching the planet stops it.
 */
using UnityEngine;

public class Debris : MonoBehaviour
{

	public int amount;
	
	void Awake()
	{
			transform.parent = ObjectsDB.instance.otherObjectsContainer;

	}

	//Player collected debris - get monies.
	public void OnTriggerEnter2D (Collider2D obj)
	{
		if (obj.CompareTag("Player") ) {


			if (Overseer.overseer.sfxmanager.coinCollected) {
				Overseer.overseer.sfxmanager.coinCollected.Play ();
			}//Audio effect


			Session.instance.MoneyCollected(amount);
			Overseer.overseer.statistics.coinsCollected++;

			ParticleSystem pS = Overseer.overseer.player.particles.debrisCollected;

			if (pS != null)
				pS.Play ();
			else
				Debug.Log ("Debris collected particle needed");

			Overseer.overseer.googleAnalytics.LogEvent ("Gameplay", "Coin Collected", string.Empty, (long)(Time.time - Overseer.overseer.gameStart));

			Destroy (gameObject);

		}

		else if (obj.CompareTag ("Planet")) {
			GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		}
	}


}
