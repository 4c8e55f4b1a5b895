/*
 * Pickup crate. Touching the player applies its effect by crateType, logs an analytics event and
 * starts disappearing. Touching the planet stops it, plays a landing effect and starts
 * disappearing after crateDisappearDelay seconds.
 */
using UnityEngine;

public class Crate : MonoBehaviour
{
	public enum CrateType {lethal, weapon, coin};

	public int scoreValue;
	public float floatingTextSpeed, crateDisappearDelay = 3f, disappearSequenceDuration = 0.1f;

	public CrateType crateType;
	public int value;

	public ParticleSystem landingParticle, disappearParticle;
    public GameObject[] disappearingElements;
    bool disappearing;

	void Awake()
	{
		transform.parent = ObjectsDB.instance.otherObjectsContainer;
	}
	void OnTriggerEnter2D (Collider2D obj)
	{
		if (obj.CompareTag("Player"))
			BoxCollected();
		else if (obj.CompareTag("Planet")) {
			CrateLanded();
		}
	}

	void BoxCollected()
	{
		switch (crateType) {
		case CrateType.weapon:
			Overseer.overseer.weaponManager.PickNewWeapon();
			Overseer.overseer.playerStatus.CrateCollected();
			Overseer.overseer.score.WeaponCratePicked(scoreValue, transform, floatingTextSpeed);
			break;
		case CrateType.coin:
			Session.instance.MoneyCollected(value);
			SfxManager.instance.moniesCrateSound.Play();
			break;
		case CrateType.lethal:
			Overseer.overseer.playerStatus.ReceiveDamage("Lethal Crate.");
			break;
		}

		// The last value is whole seconds since the game started, truncated by the cast to long.
		Overseer.overseer.googleAnalytics.LogEvent ("Gameplay", "Box Collected", crateType.ToString (), (long)(Time.time - Overseer.overseer.gameStart));

		DisappearSequence ();
	}


	void CrateLanded()
	{			
		GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		landingParticle.Play ();
		Invoke ("DisappearSequence", crateDisappearDelay);
	}

	void DisappearSequence()
	{
		// The flag lets the sequence run once, even when a pickup and the delayed landing Invoke
		// both call it.
		if (!disappearing) {
            disappearing = true;

            

            for (int i = 0; i < disappearingElements.Length; i++)
            {
                Destroy(disappearingElements[i]);

            }

            disappearParticle.Play();

            // Disabling the collider stops further triggers, and the object is destroyed only
            // after the disappear particle's duration so the effect can finish.
            GetComponent <Collider2D>().enabled = false;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;

            Destroy(gameObject, disappearParticle.duration);
            
			
		}
	}
}
