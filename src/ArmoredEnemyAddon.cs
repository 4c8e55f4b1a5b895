/*
 * Runs an armored enemy's open/close cycle off its Animator: each time layer 0 starts a
 * transition, the state steps closed, opening, open, closing, then back to closed. The shared
 * EnemyStatus loses invincibility invDeactivationTime after opening begins and regains it
 * invActivationTime after closing begins. On reaching open, a player sight point within 35 units
 * starts a burst of shots spaced fireRate seconds apart through Invoke. OnEnable resets the enemy
 * to closed and invincible and cancels pending invokes, so a reused object starts the cycle clean.
 */
using UnityEngine;

public class ArmoredEnemyAddon : MonoBehaviour
{
    enum state { closing, opening, open, closed }

    private state currentState;
    private Animator animator;
    private bool previousTransitionState;
    private bool currentTransitionState;

	private EnemyStatus enemyStatus;

	//WeaponScript
    private AssaultRifle weapon;

    public float invActivationTime;
    public float invDeactivationTime;

	[Header("[Optional]WeaponConfig")]
	public float fireRate;
	public int projectilesPerBurst;
	private int projectilesLeft;

    void Awake()
    {
        animator = GetComponent<Animator>();
		enemyStatus = GetComponent<EnemyStatus>();
        weapon = GetComponent<AssaultRifle>();
    }

	void OnEnable () {
		currentState = state.closed;
		enemyStatus.invincibilityFlag = true;
		CancelInvoke("ToggleInvincibility");
		CancelInvoke ("Shoot");
	}

    void Update () {
        currentTransitionState = animator.IsInTransition(0);
        
        // Only the first frame of a transition counts, so one transition advances the state
        // exactly once.
        if( (previousTransitionState == false) && (currentTransitionState == true) )
        {
            switch (currentState)
            {
                case state.closed:
                    currentState = state.opening;
                    Invoke("ToggleInvincibility", invDeactivationTime);
                    break;
                case state.opening:
                    currentState = state.open;
                    if (Vector3.Distance(transform.position, Overseer.overseer.player.sight.position) < 35)
                    {
						projectilesLeft = projectilesPerBurst;
						Shoot();
                    }
                    break;
                case state.open:
                    currentState = state.closing;
                    Invoke("ToggleInvincibility", invActivationTime);
                    break;
                case state.closing:
                    currentState = state.closed;
                    break;
            }
        }
        previousTransitionState = currentTransitionState;
    }

    /// <summary>
    /// The state is checked when the delayed call fires, so if it has already moved past opening,
    /// invincibility is switched on instead.
    /// </summary>
    void ToggleInvincibility()
    {
        if(currentState == state.opening)
        {
			enemyStatus.invincibilityFlag = false;
        }
        else
        {
			enemyStatus.invincibilityFlag = true;
        }
    }

    void Shoot()
    {
        if(weapon != null)
        {
            weapon.Shoot();
        }
		// With projectilesPerBurst 3, the shots leave 2, then 1, then 0 projectiles, giving three
		// shots. The check comes after the first shot, so at least one shot always fires.
		projectilesLeft--;

		if (projectilesLeft > 0) {
			Invoke ("Shoot", fireRate);
		}
    }
}
