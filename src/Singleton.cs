/*
 * Looks up the scene's T on first access and caches it. If none exists, it logs a message and
 * returns null, and looks it up again on the next access.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	protected static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T) FindObjectOfType(typeof(T));
				if (instance == null)
				{
					Debug.Log("Instance is needed but there is none");
				}
			}
			return instance;
		}
	}
}
