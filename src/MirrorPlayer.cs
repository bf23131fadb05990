/*
 * Makes a mirror character chase its symmetry point across the XZ plane with force, then stop dead
 * once it is close enough. SimetryManager assigns targetPos before Start runs, so the mirror
 * character starts exactly on its point.
 */
using UnityEngine;

public class MirrorPlayer : MonoBehaviour
{
    [SerializeField] private Rigidbody rb;
    public Transform targetPos;
    public PlayerShooting playerShooting;
    [SerializeField] private float distanceTreshold;
    [SerializeField] private MovementSettings movementSettings;

    private float moveSpeed;

    private void Start()
    {
        transform.position = targetPos.position;
        movementSettings.SetUpRB(rb);
        moveSpeed = movementSettings.moveSpeed;
    }
    private void FixedUpdate()
    {
        // Only horizontal distance counts, so a height gap never keeps the character moving.
        if (Vector2.Distance(new Vector2(targetPos.position.x, targetPos.position.z), new Vector2(transform.position.x, transform.position.z)) > distanceTreshold)
        {
            Vector3 dir = (targetPos.position - transform.position).normalized;
            Vector3 force = new Vector3(dir.x * moveSpeed, 0, dir.z * moveSpeed);
            rb.AddForce(force);
        }
        else
        {
            // Inside the threshold, velocity is cleared so the character doesn't slide past its
            // point.
            rb.velocity = Vector3.zero;
        }
    }
}
