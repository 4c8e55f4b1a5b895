/*
 * Reuses instances of one prefab, kept under a container object that the constructor creates
 * beneath PoolingMaster. GetInstance hands out indexes from a queue of free slots. When the queue
 * is empty, it rescans for inactive objects and instantiates a new one only if none are found.
 * Callers release an object by deactivating it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pool2
{
    public GameObject prefab;
    public List<Transform> objects;
    public List<int> availableObjectsIndexes;
    private Transform container;

    public Pool2(GameObject prefab, Transform parent)
    {
        this.prefab = prefab;
        objects = new List<Transform>();
        availableObjectsIndexes = new List<int>();
        container = new GameObject().transform;
        container.name = prefab.name + " container";
        // Needs PoolingMaster.instance to be set before any pool is built.
        container.parent = PoolingMaster.instance.transform;
    }

    public Transform GetInstance()
    {
        Transform newGameObject = null;
        // Short-circuits, so the rescan runs only when the queue is empty.
        if (availableObjectsIndexes.Count == 0 && RefreshAvailableObjects() == false)
        {
            // The new instance goes to the end of objects, so its index stays in step with the
            // list.
            newGameObject = (Object.Instantiate(prefab, new Vector3(100, 100), Quaternion.identity) as GameObject).transform;
            newGameObject.parent = container;
            objects.Add(newGameObject);
        }
        else
        {
            newGameObject = objects[availableObjectsIndexes[0]];
            availableObjectsIndexes.RemoveAt(0);
        }
        if (newGameObject == null)
            Debug.Log("impossibru");
        return newGameObject;
    }

    /// <summary>
    /// Appends the index of every inactive object and reports whether any were found.
    /// </summary>
    private bool RefreshAvailableObjects()
    {
        for (int i = 0; i < objects.Count; i++)
        {
            if (!objects[i].gameObject.activeSelf)
                availableObjectsIndexes.Add(i);
        }
        if (availableObjectsIndexes.Count == 0)
            return false;
        else
            return true;
    }
}
