/*
 * Every frame pins the menu at origin and offsets the others.
 */
using UnityEngine;

public class TMP_MenuNav : MonoBehaviour
{
    public Transform menu;
    public Transform[] others;
    public float val;

    void Update()
    {
        menu.position = Vector3.zero;
        for (int i = 0; i < others.Length; i++)
        {
            // val 0.5 on a 1920-pixel-wide screen gives x 960.
            others[i].position = new Vector3(Screen.width * val, 0);
        }
    }
}
