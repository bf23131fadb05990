/*
 * Drives the player with force from move input on the XZ plane and freezes it while any symmetry
 * point reports stuck. Input is read each frame in Update and applied in FixedUpdate. Stuck flags
 * are read from every SimetryPoint found once at Start. OffsetInput also turns the input into
 * offsetInputVector, a copy rotated 45 degrees clockwise.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField] private Rigidbody rb;
    public MirrorPlayer mirrorPlayer;
    private PlayerMoveMap playerMoveMap;
    private SimetryPoint[] simetryPoints;
    [SerializeField] private MovementSettings movementSettings;

    private Vector2 inputVector;
    /// <summary>
    /// The default of 10 is replaced by the settings asset's value in Start.
    /// </summary>
    private float moveSpeed = 10;

    bool mirrorStuck;

    public Vector2 offsetInputVector;
    private void Awake()
    {
        playerMoveMap = new PlayerMoveMap();
    }
    private void OnEnable()
    {
        playerMoveMap.Enable();
    }
    private void OnDisable()
    {
        playerMoveMap.Disable();
    }
    private void Start()
    {
        simetryPoints = FindObjectsOfType<SimetryPoint>();
        movementSettings.SetUpRB(rb);
        moveSpeed = movementSettings.moveSpeed;
    }

    private void Update()
    {
        inputVector = playerMoveMap.Main.Move.ReadValue<Vector2>();

        OffsetInput();
    }

    private void FixedUpdate()
    {
        mirrorStuck = false;
        // One stuck point is enough to halt the player, which keeps it in step with its mirror
        // characters.
        foreach (var point in simetryPoints)
        {
            if (point.stuck)
            {
                mirrorStuck = true;
                break;
            }
        }
        if (!mirrorStuck)
        {
            Vector3 force = new Vector3(inputVector.x * moveSpeed, 0, inputVector.y * moveSpeed);
            rb.AddForce(force);
        }
        else
        {
            rb.velocity = Vector3.zero;
        }
    }

    /// <summary>
    /// Example: input (0,1) gives 90°, less 45 is 45°, so (0.707,0.707); input (0,-1) gives -90°,
    /// which becomes 270°, then 225°, so (-0.707,-0.707).
    /// </summary>
    private void OffsetInput()
    {
        if (!inputVector.Equals(Vector2.zero))
        {
            float angle = Vector2.SignedAngle(Vector2.right, inputVector);
            // SignedAngle returns -180 to 180, so negative angles are shifted into the 0 to 360
            // range.
            if (angle < 0)
            {
                angle += 360;
            }
            angle -= 45;
            offsetInputVector = DegreeToVector2(angle).normalized;
        }
        else
        {
            // Zero input has no angle, so the offset is zeroed directly.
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
