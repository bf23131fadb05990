/*
 * Flies forward at a set speed with the material of its color. It removes itself when it hits
 * anything other than the pedestal. Pedestal destroys it on contact instead.
 */
using UnityEngine;

public class Projectyle : MonoBehaviour
{
    [SerializeField] private Rigidbody rb;
    MeshRenderer meshRenderer;
    public ColorSO color;
    [SerializeField] private float speed = 100;
    private void Start()
    {
        meshRenderer = GetComponent<MeshRenderer>();
        // The color must be set right after Instantiate, before this Start runs.
        meshRenderer.material = color.colorMaterial;
        rb.velocity = transform.forward * speed;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (!collision.gameObject.CompareTag("Pedestal"))
        {
            Destroy(gameObject);
        }
    }
}
