/*
 * Builds the skin list in the menu: one template per skin in ObjectsDB, parented under this
 * object. It also records the skin marked as selected as the current skin. Each entry's height
 * comes from its width at a 16:9 ratio, and the container is sized to fit all entries.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MenuSkinsLoader : MonoBehaviour {

	public GameObject templatePrefab;
	List<LayoutElement> list;
    /// <summary>
    /// Width-to-height ratio: an entry 320 wide gets a minimum height of 180.
    /// </summary>
    float ratio = 16.0f/9.0f;

	void Awake () {
		list = new List<LayoutElement>();
		for (int i = 0; i < ObjectsDB.instance.skins.Length; i++) {
			SkinTemplate newSkinTemplate = Instantiate(templatePrefab).GetComponent<SkinTemplate>();
			newSkinTemplate.transform.SetParent(transform);
			newSkinTemplate.transform.localScale = Vector3.one;
            newSkinTemplate.Initiate(ObjectsDB.instance.skins[i]);
            list.Add(newSkinTemplate.GetComponent<LayoutElement>());

			// If several skins are marked selected, the last one in the array wins.
			if(ObjectsDB.instance.GetSkinState(ObjectsDB.instance.skins[i].skinID).selected)
				ObjectsDB.instance.currentSkinID = ObjectsDB.instance.skins[i].skinID;
		}
        Resize();
	}

    void Update()
    {
        // If the entries had no width yet when measured, their heights come out near zero;
        // resizing then repeats every frame until the first entry has a real height.
        if (list[0].minHeight < 1.0f)
            Resize();
    }

    void Resize()
    {
        float height = 1.0f;
        for (int i = 0; i < list.Count; i++)
        {
            LayoutElement layoutElement = list[i];
            float width = layoutElement.GetComponent<RectTransform>().rect.width;
            layoutElement.minHeight = width / ratio;
            // The container uses the last entry's height for every entry: 5 skins at height 180
            // give 900.
            height = width / ratio;
        }

        GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, ObjectsDB.instance.skins.Length * height);

        // Sets the container's world Y to minus that total height and keeps its X.
        GetComponent<RectTransform>().position = new Vector3(GetComponent<RectTransform>().position.x, -ObjectsDB.instance.skins.Length * height);

    }
}
