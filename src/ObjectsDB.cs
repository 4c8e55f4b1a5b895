/*
 * Keeps the saved progress of each weapon and skin, and builds the scene containers that spawned
 * objects are parented under. Awake publishes the component as the static instance, creates the
 * containers, and then loads the weapon and skin dictionaries through ES2. For each configured
 * asset that has no saved entry, it adds a default state and saves the result. Other code reads
 * and changes progress by WeaponType or SkinID. ToggleWeaponState, ChangeCurrentSkin and
 * UpgradeRandomSkin save straight away; UpgradeRandomWeapon does not save on its own.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class ObjectsDB : MonoBehaviour
{
    public bool debugMode = false;
    /// <summary>
    /// Assigned in Awake, so it is usable from other components' Start methods.
    /// </summary>
    public static ObjectsDB instance;

    /// <summary>
    /// ES2 key under which the weapon dictionary is stored.
    /// </summary>
    private string wsDictionaryName = "wnDic";
    /// <summary>
    /// Asset order sets the iteration order; every lookup by type is a linear scan that takes the
    /// first match.
    /// </summary>
    public WeaponScriptableObject[] weapons;
    /// <summary>
    /// Levels stop at 5. Weapons at this level are left out of UpgradeRandomWeapon and
    /// GetWeaponRewardChance.
    /// </summary>
    private int maxWeaponLevel = 5;
    /// <summary>
    /// Keyed by WeaponType, so two assets with the same type share one state.
    /// </summary>
    private Dictionary<WeaponType, WeaponState> weaponsDictionary;
    /// <summary>
    /// Set by GetRandomWeaponPrefab; the current* properties use it as their lookup key.
    /// </summary>
    public WeaponType currentWeaponType;
    public string currentWeaponName;

    private string ssDictionaryName = "ssDic";
    public SkinScriptableObject[] skins;
    private Dictionary<SkinID, SkinState> skinsDictionary;
    /// <summary>
    /// Set during LoadSkins from the saved selected flags, and afterwards by ChangeCurrentSkin.
    /// </summary>
    public SkinID currentSkinID;

    /// <summary>
    /// Recomputed on every access. The weapon state lookup throws KeyNotFoundException if
    /// currentWeaponType matches no entry.
    /// </summary>
    public WeaponScriptableObject currentWeaponScriptableObject { get { return GetWeaponScriptableObject(currentWeaponType); } }
    public WeaponState currentWeaponState { get { return GetWeaponState(currentWeaponType); } }
    public SkinScriptableObject currentSkinScriptableObject { get { return GetSkinScriptable(currentSkinID); } }

    public Transform enemyContainer { get; set; }
    public Transform vfxContainer { get; set; }
    public Transform weaponContainer { get; set; }
    public Transform debrisContainer { get; set; }
    public Transform otherObjectsContainer { get; set; }
	
	void Awake ()
    {
        instance = this;
        CreateContainers();
        LoadWeapons();
        LoadSkins();
	}

    #region Weapons
    private void LoadWeapons()
    {
        // Starts empty so the dictionary exists even when no save is found.
        weaponsDictionary = new Dictionary<WeaponType, WeaponState>();
        if (ES2.Exists(wsDictionaryName))
        {
            weaponsDictionary = ES2.LoadDictionary<WeaponType, WeaponState>(wsDictionaryName);
        }
        if(debugMode)
            Debug.Log("Loaded " + weaponsDictionary.Count + " weapon states.");

        // Adds defaults only for missing types. Saved entries are kept as they are, and entries
        // whose type has no asset stay in the dictionary and are saved back.
        for (int i = 0; i < weapons.Length; i++)
        {
            if (!weaponsDictionary.ContainsKey(weapons[i].weaponType))
            {
                weaponsDictionary.Add(weapons[i].weaponType, new WeaponState(weapons[i]));
            }
        }
        // Saves so that any newly added defaults persist.
        SaveWeapons();
    }

    /// <summary>
    /// Sets selected to the opposite of currentState, which the caller passes in rather than
    /// reading from the dictionary.
    /// </summary>
    public void ToggleWeaponState(WeaponType weaponType,bool currentState)
    {
        if (currentState)
            weaponsDictionary[weaponType].selected = false;
        else
            weaponsDictionary[weaponType].selected = true;
        SaveWeapons();
    }

    public WeaponState GetWeaponState(WeaponType weaponType)
    {
        return weaponsDictionary[weaponType];
    }

    public void SaveWeapons()
    {
        ES2.Save(weaponsDictionary, wsDictionaryName);
    }

    /// <summary>
    /// Picks uniformly among selected weapons other than the current one, records it as current and
    /// returns its prefab. For example, with A, B and C selected and B current, the result is A or
    /// C at one half each.
    /// </summary>
    public GameObject GetRandomWeaponPrefab()
    {
        List<WeaponScriptableObject> availableWeapons = new List<WeaponScriptableObject>();
        for (int i = 0; i < weapons.Length; i++)
        {
            if (weaponsDictionary[weapons[i].weaponType].selected && currentWeaponType != weapons[i].weaponType)
                availableWeapons.Add(weapons[i]);
        }
        // The int overload excludes the upper bound, so the index runs from 0 to Count - 1.
        int rndIndex = UnityEngine.Random.Range(0, availableWeapons.Count);
        currentWeaponType = availableWeapons[rndIndex].weaponType;
        currentWeaponName = availableWeapons[rndIndex].weaponName;
        return availableWeapons[rndIndex].prefab;
    }

    /// <summary>
    /// Picks uniformly among weapons below maxWeaponLevel, raises that weapon's level by one and
    /// shows the reward text.
    /// </summary>
    public void UpgradeRandomWeapon()
    {
        List<WeaponType> availableWeapons = new List<WeaponType>();
        for (int i = 0; i < weapons.Length; i++)
        {
            if (weaponsDictionary[weapons[i].weaponType].level < maxWeaponLevel)
                availableWeapons.Add(weapons[i].weaponType);
        }

        int rndIndex = UnityEngine.Random.Range(0, availableWeapons.Count);

        weaponsDictionary[availableWeapons[rndIndex]].level++;
        // A level of 1 after the increment means the weapon was at 0, so it is newly owned and
        // gets selected.
        bool firstTimeEquipped = weaponsDictionary[availableWeapons[rndIndex]].level == 1;

        if (firstTimeEquipped)
            weaponsDictionary[availableWeapons[rndIndex]].selected = true;
        
        Sprite weaponSprite = null;
        for (int i = 0; i < weapons.Length; i++)
        {
            if (weapons[i].weaponType == availableWeapons[rndIndex])
            {
                weaponSprite = weapons[i].weaponSprite;
                break;
            }
        }
        Overseer.overseer.inGameGui.rewardMachine.DisplayRewardText(GetWeaponScriptableObject(availableWeapons[rndIndex]).weaponName, firstTimeEquipped, weaponSprite);
    }

    /// <summary>
    /// Returns the first asset with this type, or null if none has it.
    /// </summary>
    public WeaponScriptableObject GetWeaponScriptableObject(WeaponType weaponType)
    {
        WeaponScriptableObject wS = null;
        for (int i = 0; i < weapons.Length; i++)
        {
            if (weapons[i].weaponType == weaponType)
            {
                wS = weapons[i];
                break;
            }
        }
        return wS;
    }

    /// <summary>
    /// Returns a count of weapons still below the cap, not a probability. For example, levels 5, 2,
    /// 0 and 5 give 2.
    /// </summary>
    public int GetWeaponRewardChance()
    {
        int count = 0;
        for (int i = 0; i < weapons.Length; i++)
        {
            if (weaponsDictionary[weapons[i].weaponType].level < maxWeaponLevel)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Counts weapons whose state is selected.
    /// </summary>
    public int GetActiveWeaponsCount()
    {
        int count = 0;
        for (int i = 0; i < weapons.Length; i++)
        {
            if (weaponsDictionary[weapons[i].weaponType].selected)
            {
                count++;
            }
        }
        return count;
    }
    #endregion

    #region Skins
    /// <summary>
    /// Loads skins the same way LoadWeapons loads weapons, then chooses the current skin.
    /// </summary>
    private void LoadSkins()
    {
        skinsDictionary = new Dictionary<SkinID, SkinState>();
        if (ES2.Exists(ssDictionaryName))
        {
            skinsDictionary = ES2.LoadDictionary<SkinID, SkinState>(ssDictionaryName);
        }
        if(debugMode)
            Debug.Log("Loaded " + skinsDictionary.Count + " skin states");

        for (int i = 0; i < skins.Length; i++)
        {
            if (!skinsDictionary.ContainsKey(skins[i].skinID))
            {
                skinsDictionary.Add(skins[i].skinID, new SkinState(skins[i]));
            }
        }

        // If several saved skins are selected, the last one in array order wins. If none is
        // selected, currentSkinID keeps its serialized value.
        for (int i = 0; i < skins.Length; i++)
        {
            if (skinsDictionary[skins[i].skinID].selected)
            {
                currentSkinID = skins[i].skinID;
            }
        }

        SaveSkins();
    }

    /// <summary>
    /// Deselects before selecting, so passing the current ID leaves that skin selected. Both IDs
    /// must have entries.
    /// </summary>
    public void ChangeCurrentSkin(SkinID newSkinID)
    {
        skinsDictionary[currentSkinID].selected = false;
        currentSkinID = newSkinID;
        skinsDictionary[newSkinID].selected = true;
        SaveSkins();
    }

    public void SaveSkins()
    {
        ES2.Save(skinsDictionary, ssDictionaryName);
    }

    public SkinState GetSkinState(SkinID skinID)
    {
        return skinsDictionary[skinID];
    }

    public SkinScriptableObject GetSkinScriptable(SkinID skinID)
    {
        SkinScriptableObject skinSO = null;
        for (int i = 0; i < skins.Length; i++)
        {
            if (skins[i].skinID == skinID)
            {
                skinSO = skins[i];
                break;
            }
        }
        return skinSO;
    }

    /// <summary>
    /// Picks uniformly among locked skins, unlocks it, makes it current and shows the reward text.
    /// </summary>
    public void UpgradeRandomSkin()
    {
        List<SkinID> availableSkins = new List<SkinID>();
        for (int i = 0; i < skins.Length; i++)
        {
            if (!skinsDictionary[skins[i].skinID].unlocked)
                availableSkins.Add(skins[i].skinID);
        }

        int rndIndex = UnityEngine.Random.Range(0, availableSkins.Count);

        skinsDictionary[availableSkins[rndIndex]].unlocked = true;
        // ChangeCurrentSkin also saves, which persists the unlocked flag set just above.
        ChangeCurrentSkin(availableSkins[rndIndex]);

        Sprite skinSprite = null;
        for (int i = 0; i < skins.Length; i++)
        {
            if (skins[i].skinID == availableSkins[rndIndex])
            {
                skinSprite = skins[i].skinImage;
                break;
            }
        }
        Overseer.overseer.inGameGui.rewardMachine.DisplayRewardText(GetSkinScriptable(availableSkins[rndIndex]).skinName, skinSprite);
    }

    /// <summary>
    /// Counts the skins still locked.
    /// </summary>
    public int GetSkinRewardChance()
    {
        int count = 0;
        for (int i = 0; i < skins.Length; i++)
        {
            if (!skinsDictionary[skins[i].skinID].unlocked)
            {
                count++;
            }
        }
        return count;
    }
    #endregion

    #region Containers
    private void CreateContainers()
    {
        enemyContainer = CreateContainer("Enemy Container");
        vfxContainer = CreateContainer("VFX Container");
        weaponContainer = CreateContainer("Weapon Container");
        debrisContainer = CreateContainer("Debris Container");
        otherObjectsContainer = CreateContainer("Other Objects Container");
    }

    /// <summary>
    /// Makes an empty object at the world origin, names it and parents it under this object.
    /// </summary>
    private Transform CreateContainer(string containerName)
    {
        Transform container = new GameObject().transform;
        container.name = containerName;
        container.parent = transform;
        return container;
    }
    #endregion
}
