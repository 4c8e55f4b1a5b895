/*
 * Fills one skin row from a skin asset and its saved state. Locked skins are dimmed and their
 * button is disabled. SelectSkin passes the skin id to the skin manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinTemplate : MonoBehaviour {

	public SkinID skinID;
	public Text skinName;
	public Text description;
	public Image image;
	public Button toggleButton;
	public bool selected;
	public bool unlocked;
	public float disabledAlpha;

	public void Initiate (SkinScriptableObject sso)
	{
		SkinState state = ObjectsDB.instance.GetSkinState(sso.skinID);

		skinID = sso.skinID;
		skinName.text = sso.skinName;
		description.text = sso.description;
		image.sprite = sso.skinImage;
		selected = state.selected;
		unlocked = state.unlocked;

		// Only locked skins are changed here, so an unlocked row keeps the alpha and button state
		// that the prefab gives it.
		if (!unlocked) 
		{
			gameObject.GetComponent<CanvasGroup>().alpha = disabledAlpha;
			toggleButton.interactable = false;
		}
	}

	public void SelectSkin ()
	{
		Overseer.overseer.skinManager.ChangeSkin(skinID);
	}
}
