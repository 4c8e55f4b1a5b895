/*
 * Design-time weapon definition. weaponType is the key ObjectsDB stores progress under, and
 * startingWeapon decides the default state.
 */
using UnityEngine;

public class WeaponScriptableObject : ScriptableObject
{
    public string weaponName;
    public string description;
    public Sprite weaponSprite;
    public WeaponType weaponType;
    public ProjectileType projectileType;
    public float[] bonusDamage;
    public GameObject prefab;
    public bool startingWeapon;
}
