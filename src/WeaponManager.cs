using UnityEngine;

public class WeaponManager : MonoBehaviour
{
    public Transform currentWeapon { get; set; }
    public float currentWeaponDamage { get; set; }
    public Weapon[] weapons;
    int currentWeaponID { get; set; }


    void Awake()
    {
        // Reference that allows Overseer to pick new weapon
        this.transform.parent = Overseer.overseer.transform;
    }

    /// <summary>
    /// Method that allows for picking new weapon on player respawn
    /// </summary>
    public void PickNewWeapon()
    {
        // If player already had a weapon on, destroy it
        if (currentWeapon != null)
        {
            // Destroy is deferred to the end of the frame, so the old weapon still exists briefly
            // alongside the new one.
            Destroy(currentWeapon.gameObject);
        }

        // Pick new weapon to equip
        GameObject newWeapon = ObjectsDB.instance.GetRandomWeaponPrefab();

        // Reflect the weapon
        InGameGUI inGameGUI = Overseer.overseer.inGameGui;
        inGameGUI.weaponName.text = ObjectsDB.instance.currentWeaponName;
        int currentLvl = ObjectsDB.instance.currentWeaponState.level;

        for (int i = 0; i < inGameGUI.weaponStars.Length; i++)
        {
            // Stars up to the level are lit; a level of 3 with five stars enables indices 0 to 2.
            inGameGUI.weaponStars[i].enabled = (i < currentLvl);
        }

        // The name, level and data read above are assumed to describe the prefab returned by
        // GetRandomWeaponPrefab.
        currentWeapon = Instantiate(newWeapon).transform;

        // Calculate damage bonus
        float damageBonus = ObjectsDB.instance.currentWeaponScriptableObject.bonusDamage[currentLvl - 1];
        currentWeaponDamage = currentWeapon.GetComponent<CustomizableWeapon>().damage * damageBonus;

        // Set parent to sight
        currentWeapon.parent = Overseer.overseer.player.sight;
        // Zeroed after parenting so the weapon sits exactly at the sight with its rotation.
        currentWeapon.localPosition = Vector3.zero;
        currentWeapon.localEulerAngles = Vector3.zero;
    }
}
