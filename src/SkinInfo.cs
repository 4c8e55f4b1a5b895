/*
 * Marks, on a skin prefab, the transform that SkinManager hands to the player controller as
 * playerCog.
 */
using UnityEngine;

public class SkinInfo : MonoBehaviour
{
    public Transform playerCog;
}
