/*
 * Base for the typed pool components. In Start it builds one Pool2 per distinct ID from
 * poolableObjects, which subclasses must assign before calling base.Start. GetObject then returns
 * a reused or new instance for that ID.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolingTemplate<T> : MonoBehaviour
{
    public bool debug;
    protected Poolable2<T>[] poolableObjects;
    public Dictionary<T, Pool2> objectsDictionary;
	
	protected void Start ()
    {
        objectsDictionary = new Dictionary<T, Pool2>();
        for (int i = 0; i < poolableObjects.Length; i++)
        {
            AddNew(poolableObjects[i].codeName, poolableObjects[i].prefab);
        }
    }

    private void AddNew(T codeName,GameObject prefab)
    {
        if(debug)
            Debug.Log("Pooling: " + codeName.ToString());
        // A duplicate ID with the same prefab is skipped. A duplicate with a different prefab logs
        // an error and keeps the first pool.
        if (objectsDictionary.ContainsKey(codeName))
        {
            if (objectsDictionary[codeName].prefab == prefab)
            {
                if(debug)
                    Debug.Log("Pool already exists");
                return;
            }
            else
            {
                Debug.LogError("OBJECTS ID CONFLICT");
                return;
            }
        }
        else
        {
            objectsDictionary.Add(codeName, new Pool2(prefab, transform));
            if(debug)
                Debug.Log("New pool added (" + prefab.name + ")");
        }
    }

    /// <summary>
    /// Throws KeyNotFoundException for an ID that has no pool.
    /// </summary>
    public Transform GetObject(T codeName)
    {
       return objectsDictionary[codeName].GetInstance();
    }
}
