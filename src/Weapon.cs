/*
 * Serializable record of a weapon ID, bought and selected flags, and a prefab.
 */
using UnityEngine;
[System.Serializable]
public class Weapon
{
	public int weaponID;
	public bool bought,selected;
    public GameObject prefab;
}
