/*
 * Keeps a character turned toward the pedestal and spawns a projectile of its assigned color on
 * each shoot action. SimetryManager sets the color and the renderer material. Because Update faces
 * the character at the pedestal, spawning with the character's rotation aims each shot there.
 */
using UnityEngine;

public class PlayerShooting : MonoBehaviour
{
    public ColorSO color;
    [SerializeField] private GameObject projectylePrefab;
    private Transform pedestal;
    public Renderer playerRenderer;

    private PlayerMoveMap playerMoveMap;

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
        pedestal = FindObjectOfType<Pedestal>().transform;

        // Subscribed in Start because the pedestal lookup also happens here.
        playerMoveMap.Main.Shoot.performed += Shoot;
    }
    private void Shoot(UnityEngine.InputSystem.InputAction.CallbackContext obj)
    {
        // Shots start at a fixed height of 1.1 above the character's XZ position.
        Vector3 shootPos = new Vector3(transform.position.x, 1.1f, transform.position.z);
        Projectyle projectyle = Instantiate(projectylePrefab, shootPos, transform.rotation).GetComponent<Projectyle>();
        projectyle.color = color;
    }
    private void Update()
    {
        // The pedestal's position is flattened to the character's height so the facing stays
        // level.
        Vector3 pedestalDir = (new Vector3(pedestal.position.x, transform.position.y, pedestal.position.z) - transform.position).normalized;
        transform.forward = pedestalDir;
    }
}
