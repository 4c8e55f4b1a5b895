/*
 * Pickup crate. Awake parents it under ObjectsDB's other-objects container, so ObjectsDB.instance
 * must already be set. Touching the player picks a new weapon, updates crate status and score,
 * logs an analytics event, then destroys the crate. Touching a Planet-tagged collider stops its
 * Rigidbody2D.
 */
using UnityEngine;

public class WeaponCrate : MonoBehaviour
{
    public int scoreValue;
    public float floatingTextSpeed;

	private void Awake()
	{
        transform.parent = ObjectsDB.instance.otherObjectsContainer;
	}
	
	void OnTriggerEnter2D(Collider2D obj)
    {
        if (obj.CompareTag("Player"))
        {
            BoxCollected();
        }
        else if (obj.CompareTag("Planet"))
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }

    void BoxCollected()
    {
        Overseer.overseer.weaponManager.PickNewWeapon();
        Overseer.overseer.playerStatus.CrateCollected();
        Overseer.overseer.score.WeaponCratePicked(scoreValue, transform, floatingTextSpeed);
        // Seconds since gameStart, truncated by the cast; for example, 42.7 becomes 42.
        Overseer.overseer.googleAnalytics.LogEvent("Gameplay", "Box Collected", string.Empty, (long)(Time.time - Overseer.overseer.gameStart));
        Destroy(gameObject);
    }
}
