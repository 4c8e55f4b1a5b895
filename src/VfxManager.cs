/*
 * Moves itself under Overseer in Awake. Start then builds a VfxPool for the drone explosion prefab
 * under ObjectsDB's VFX container, which ObjectsDB creates in its own Awake.
 */
using UnityEngine;

public class VfxManager : MonoBehaviour
{
    public GameObject droneExplosionPrefab;
    public VfxPool droneExplosion { get; set; }
    
    private void Awake()
	{
		transform.parent = Overseer.overseer.transform;	
	}
    
    private void Start()
    {
        droneExplosion = new GameObject().AddComponent<VfxPool>();
        droneExplosion.transform.parent = ObjectsDB.instance.vfxContainer;
        droneExplosion.Initialize(droneExplosionPrefab);
    }
}
