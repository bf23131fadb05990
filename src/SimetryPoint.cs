/*
 * Tracks whether the mirrored player has moved away from this point on the horizontal x/z plane.
 * Update sets stuck once the distance reaches 0.6 units. It clears stuck once the distance reaches
 * 1 unit, or once the direction from the mirror to this point stops matching the player's input
 * rotated by 45 degrees. The PlayerMovement found in Start is read every frame, so it must exist.
 */
using UnityEngine;

public class SimetryPoint : MonoBehaviour
{
    private PlayerMovement player;
    public Transform mirrorPlayer;
    public bool stuck;
    public float angle;
    Vector2 inputVector;

    Vector2 offsetInputVector;

    private void Start()
    {
        player = FindObjectOfType<PlayerMovement>();
    }

    private void Update()
    {
        inputVector = player.offsetInputVector;

        // Height is ignored, because only x and z enter the distance.
        var distance = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(mirrorPlayer.position.x, mirrorPlayer.position.z));

        OffsetInput();
        Vector3 diff = transform.position - mirrorPlayer.position;
        Vector2 myInputVector = new Vector2(diff.x, diff.z).normalized;

        if (stuck)
        {
            if (myInputVector != offsetInputVector)
            {
                stuck = false;
                return;                
            }
            if (distance >= 1f)
            {
                this.stuck = false;
                return;
            }            
        }
        else
        {
            // Setting stuck at 0.6 but clearing it only at 1 keeps the flag from flickering at
            // distances between the two.
            if (distance >= 0.6f)
            {
                this.stuck = true;
                return;                
            }
        }        
    }
    private void OffsetInput()
    {
        if (!inputVector.Equals(Vector2.zero))
        {
            float angle = Vector2.SignedAngle(Vector2.right, inputVector);
            if (angle < 0)
            {
                angle += 360;
            }
            // This rotates the input 45 degrees clockwise. For example, input (0,1) gives 90
            // degrees, then 45, so (0.707, 0.707).
            angle -= 45;
            offsetInputVector = DegreeToVector2(angle).normalized;

        }
        else
        {
            offsetInputVector = Vector2.zero;
        }
    }

    public static Vector2 RadianToVector2(float radian)
    {
        return new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));
    }
    public static Vector2 DegreeToVector2(float degree)
    {
        return RadianToVector2(degree * Mathf.Deg2Rad);
    }
}
