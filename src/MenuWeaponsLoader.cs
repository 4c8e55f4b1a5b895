/*
 * Builds one WeaponTemplate row per weapon in the database under this object. It then gives each
 * row a height from its width at a fixed ratio and sizes and shifts the container to fit them all.
 * Update repeats the sizing while the first row's minHeight is still under 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuWeaponsLoader : MonoBehaviour {

	public GameObject templatePrefab;
	private List<LayoutElement> list;
	public GameObject weaponWarning;
	public int minActiveWeaponsLimit;

	/// <summary>
	/// This is a 16:9 ratio, so a row 1600 wide gets a height of 900.
	/// </summary>
	float ratio = 1.77777777f;

	void Awake ()
	{
		list = new List<LayoutElement>();
		for (int i = 0; i < ObjectsDB.instance.weapons.Length; i++) 
		{
			WeaponTemplate wt = Instantiate(templatePrefab).GetComponent<WeaponTemplate>();
			wt.transform.SetParent(transform);
			wt.transform.localScale = Vector3.one;
			wt.Initiate(ObjectsDB.instance.weapons[i], this);
			list.Add(wt.GetComponent<LayoutElement>());
		}

		Resize();
	}

	void Update () 
	{
		// Reading list[0] needs at least one weapon in the database.
		if (list[0].minHeight < 1f) Resize();
	}

	void Resize ()
	{
		float thisHeight = 1f;
		for (int i = 0; i < list.Count; i++) 
		{
			LayoutElement le = list[i];
			float thisWidth = le.GetComponent<RectTransform>().rect.width;
			le.minHeight = thisWidth / ratio;
			// Only the last row's height is kept, so the container assumes every row shares it.
			// For example, 5 weapons at 900 each give a height of 4500 and a y position of -4500.
			thisHeight = thisWidth / ratio;
		}

		GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 
		                                                        ObjectsDB.instance.weapons.Length*thisHeight);

		GetComponent<RectTransform>().position = new Vector3(GetComponent<RectTransform>().position.x, 
		                                                     -ObjectsDB.instance.weapons.Length*thisHeight);
	}

	/// <summary>
	/// Returns false and shows the warning when minActiveWeaponsLimit or fewer weapons are active,
	/// so the caller leaves the weapon on.
	/// </summary>
	public bool DisableWeaponCheck ()
	{
		if (ObjectsDB.instance.GetActiveWeaponsCount() <= minActiveWeaponsLimit) 
		{
			weaponWarning.gameObject.SetActive(true);
			return false;
		}
		return true;
	}
}
