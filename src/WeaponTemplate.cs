/*
 * One weapon row in the menu. Initiate fills it from the asset and the saved state, lighting one
 * indicator per level and dimming weapons still at level 0. ToggleWeaponState flips the selection
 * in the database, asking the loader first when a weapon is being turned off.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponTemplate : MonoBehaviour {

	public WeaponType weaponType;
	public Text weaponName;
	public Text description;
	public Image image;
	public Image[] levelIndicators;
	public Image selectedImage;
	public Button toggleButton;
	public bool selected;
	public float disabledAlpha;
	public Image buttonBackground;
	public Sprite weaponEnabled;
	public Sprite weaponDisabled;
	private MenuWeaponsLoader mwl;

	public void Initiate (WeaponScriptableObject wso, MenuWeaponsLoader mwl)
	{
		this.mwl = mwl;
		WeaponState state = ObjectsDB.instance.GetWeaponState(wso.weaponType);

		weaponType = wso.weaponType;
		weaponName.text = wso.weaponName;
		description.text = wso.description;
		image.sprite = wso.weaponSprite;
		// The saved level must not exceed the number of levelIndicators, or this loop goes out of
		// range.
		for (int i = 0; i < state.level; i++) 
		{
			levelIndicators[i].enabled = true;
		}

		selected = state.selected;

		toggleButton.interactable = state.level >= 1;
		if (!toggleButton.interactable) 
		{
			gameObject.GetComponent<CanvasGroup>().alpha = disabledAlpha;
		}
		UpdateButton();
	}

	public void ToggleWeaponState ()
	{
		// Turning a weapon on is never blocked; turning one off happens only when the loader
		// reports that enough weapons stay active.
		if (!selected || (selected && mwl.DisableWeaponCheck()))
		{
			// The database receives the state from before the flip; the local flag and the button
			// follow it.
			ObjectsDB.instance.ToggleWeaponState(weaponType, selected);
			selected = !selected;
			UpdateButton();
		}
	}

	void UpdateButton ()
	{
		selectedImage.enabled = selected;
		if (selected) buttonBackground.overrideSprite = weaponEnabled;
		else buttonBackground.overrideSprite = weaponDisabled;
	}
}
