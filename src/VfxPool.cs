/*
 * Replays particle systems made from one prefab. Initialize instantiates count copies as children.
 * Play searches from the slot after the last one used for a system that is not playing, then
 * moves, rotates and plays it. If all systems are busy, it instantiates a new copy, plays it and
 * adds it, so the pool only grows.
 */
using System.Collections.Generic;
using UnityEngine;

public class VfxPool : MonoBehaviour
{
    List<ParticleSystem> pool;
    int lastIndex;
    GameObject prefab;
    
    public void Initialize(GameObject prefab, int count = 1)
    {
        name = prefab.name + " pool";
        this.prefab = prefab;
        pool = new List<ParticleSystem>();
        for (int i = 0; i < count; i++)
        {
            pool.Add(Instantiate(prefab).GetComponent<ParticleSystem>());
            pool[i].transform.parent = transform;
        }
    }
    
    /// <summary>
    /// Tries each slot once, wrapping around. For example, with 3 systems and lastIndex 0, it
    /// checks 1, 2, then 0. An empty pool skips the loop and adds a new system, so there is no
    /// modulo by zero.
    /// </summary>
    public void Play(Vector3 position)
    {
        int i = 0;
        while(i < pool.Count)
        {
            i++;
            lastIndex = (lastIndex + 1) % pool.Count;
            if (!pool[lastIndex].isPlaying)
            {
                pool[lastIndex].transform.position = position;
                // Local up ends up pointing away from the world origin.
                pool[lastIndex].transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(-position.y, -position.x) * Mathf.Rad2Deg + 90);
                pool[lastIndex].Play();
                // -1 marks success; otherwise the loop exits with i equal to Count.
                i = -1;
                break;
            }
        }
        if (i != -1)
        {
            
            ParticleSystem newPart = (Instantiate(prefab, position, Quaternion.identity) as GameObject).GetComponent<ParticleSystem>();
            newPart.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(-position.y, -position.x) * Mathf.Rad2Deg + 90);
            newPart.Play();
            newPart.transform.parent = transform;
            pool.Add(newPart);
        }   
    }
}
