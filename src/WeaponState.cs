/*
 * Saved progress of one weapon. The parameterless constructor leaves level 0 and not selected. The
 * asset constructor gives a startingWeapon level 1 and selected, and any other weapon level 0 and
 * not selected.
 */
using UnityEngine;

[System.Serializable]
public class WeaponState
{
    public int level;
    public bool selected;
    
    public WeaponState()
    {
    }

    public WeaponState(WeaponScriptableObject weaponScriptable)
    {
        if (weaponScriptable.startingWeapon)
        {
            level = 1;
            selected = true;
        }
        else
        {
            level = 0;
            selected = false;
        }
    }
}
