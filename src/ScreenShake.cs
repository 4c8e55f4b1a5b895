/*
 * Jitters the local position around its Awake value, by up to strength on x and y, until the time
 * set by Shake passes, then puts it back. Start registers the component on Overseer.
 */
using UnityEngine;

public class ScreenShake : MonoBehaviour
{
    private float timer = 0;
    private float strength = 0;
    private Vector3 basePosition;

    private void Awake()
    {
        basePosition = transform.localPosition;
    }

    private void Start()
    {
        Overseer.overseer.screenShake = this;
    }

    void Update ()
    {
        if(timer > Time.time)
            transform.localPosition = basePosition + new Vector3(Random.Range(-strength, strength), Random.Range(-strength, strength));
        else
            transform.localPosition = basePosition;
    }

    /// <summary>
    /// A new call replaces both the end time and the strength of a shake in progress.
    /// </summary>
    public void Shake(float duration, float strength)
    {
        timer = Time.time + duration;
        this.strength = strength;
    }
}
