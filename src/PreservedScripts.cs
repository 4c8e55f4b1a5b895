/*
 * Keeps a single object alive across scene loads. The first instance creates its prefabs as
 * children and is marked to survive loads, and any later copy destroys itself. As a result, the
 * prefabs are created only once.
 */
using UnityEngine;

public class PreservedScripts : MonoBehaviour {

    public static PreservedScripts instance;

    public GameObject[] preservedObjectsPrefabs;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            CreatePreservedObjects();
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    void CreatePreservedObjects()
    {
        for (int i = 0; i < preservedObjectsPrefabs.Length; i++)
        {
            Transform obj = Instantiate(preservedObjectsPrefabs[i]).transform;
            // Parenting the new objects here makes them persist along with this object.
            obj.parent = transform;
        }
    }
}
