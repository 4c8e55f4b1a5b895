/*
 * Swaps the player's visible skin model. Awake takes the first child under player.body as the
 * current skin, and Start applies the skin that ObjectsDB loaded as current. ChangeSkin records
 * the choice in ObjectsDB, destroys the old model and instantiates the new prefab at the old one's
 * world position and rotation under player.body. It then points the controller's playerCog at the
 * new model and refreshes FlashingSprites.
 */
using UnityEngine;
[System.Serializable]
public class Skin
{
	public int skinID;
	public bool bought;
    public GameObject prefab;
}

public class SkinManager : MonoBehaviour
{
    public int currentSkinId = -1;
    private Player player;
    private Transform currentSkin;
    private Vector3 skinPosition;
    private Vector3 skinEulerAngles;

	private void Awake()
	{
		transform.parent = Overseer.overseer.transform;
        player = Overseer.overseer.player;
        currentSkin = player.body;
        Transform[] transforms = currentSkin.GetComponentsInChildren<Transform>();
        // GetComponentsInChildren lists the root itself at index 0, so index 1 is body's first
        // descendant. Body must therefore have at least one child.
        currentSkin = transforms[1];
	}

    private void Start()
    {
        ChangeSkin(ObjectsDB.instance.currentSkinID);
    }

    public void ChangeSkin(SkinID skinID)
    {
        ObjectsDB.instance.ChangeCurrentSkin(skinID);
        GameObject skinPrefab = ObjectsDB.instance.currentSkinScriptableObject.prefab;
        // If there is no current model, the position and rotation from the previous swap (or zero)
        // are used.
        if (currentSkin)
        {
            skinPosition = currentSkin.transform.position;
            skinEulerAngles = currentSkin.transform.eulerAngles;
            GameObject.Destroy(currentSkin.gameObject);
        }
        currentSkin = Instantiate(skinPrefab).transform;
        currentSkin.position = skinPosition;
        currentSkin.eulerAngles = skinEulerAngles;
        currentSkin.parent = player.body;
        // Resets the scale to 1 relative to player.body after parenting.
        currentSkin.localScale = Vector3.one;
        // The skin prefab must carry a SkinInfo component.
        Overseer.overseer.player.controller.playerCog = currentSkin.GetComponent<SkinInfo>().playerCog;
        Overseer.overseer.player.GetComponent<FlashingSprites>().UpdateSprites();
    }
}
