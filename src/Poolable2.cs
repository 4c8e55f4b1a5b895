/*
 * Pairs an ID of type T with the prefab to pool under that ID.
 */
using UnityEngine;

public class Poolable2<T>
{
	public T codeName;
	public GameObject prefab;
}
