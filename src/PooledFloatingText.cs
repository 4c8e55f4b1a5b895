/*
 * Pools floating texts per TextID and shows them through the FloatingText component on each pooled
 * object.
 */
using UnityEngine;

public class PooledFloatingText : PoolingTemplate<TextID>
{
    public PoolableText[] text;

    void Start()
    {
        poolableObjects = text;
        base.Start();
    }
	
    /// <summary>
    /// The pooled object's prefab must carry a FloatingText component.
    /// </summary>
    public void DisplayText(TextID type, float duration, float speed, string message, Vector3 position)
    {
        GetObject(type).GetComponent<FloatingText>().DisplayText(duration, message, speed, position);
    }
}

[System.Serializable]
public class PoolableText : Poolable2<TextID>
{
}
