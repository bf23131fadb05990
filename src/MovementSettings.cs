/*
 * Shared physics tuning asset: SetUpRB copies mass and drag, and callers read moveSpeed
 * themselves.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Settings/MovementSettings")]
public class MovementSettings : ScriptableObject
{
    public float moveSpeed;
    public float drag;
    public float mass;

    public void SetUpRB(Rigidbody rb)
    {
        rb.mass = mass;
        rb.drag = drag;
    }
}
