using UnityEngine;

public class AnimationTestScript : MonoBehaviour
{
    public float Speed;
    /// <summary>
    /// Member names are passed as trigger names, so the Animator needs triggers named exactly Move,
    /// Jump, Hit and Crouch.
    /// </summary>
    public enum TriggerType
    {
        Move,
        Jump,
        Hit,
        Crouch
    };
    private Animator anim;

    /// <summary>
    /// Callable only after Start has set anim.
    /// </summary>
    public void SetTrigger(TriggerType type)
    {
        anim.SetTrigger(type.ToString());
    }
    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {
        // Requires a float parameter named "Speed" in the Animator.
        anim.SetFloat("Speed", Speed);
    }
}
