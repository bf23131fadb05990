/*
 * Spreads mirror characters evenly around a circle through the player, one per extra level color.
 * Awake tints the player with the first color and creates one symmetry point plus one mirror
 * character for each other color. The mirror characters then chase their points. Each Update
 * re-places the points from the player's angle around the world origin and the player's XZ
 * distance from this object. With a single color, the component disables itself so no points are
 * tracked.
 */
using System.Collections.Generic;
using UnityEngine;

public class SimetryManager : MonoBehaviour
{
    private Transform playerTransform;
    [SerializeField] private GameObject simetryPointPrefab;
    [SerializeField] private GameObject mirrorPlayerPrefab;
    [SerializeField] private ColorSO[] levelColors;

    /// <summary>
    /// Taken from the number of level colors in Awake.
    /// </summary>
    private int numOfPlayers = 1;

    float angleDif;
    float r;

    List<Transform> pointTransforms =new List<Transform>();
    private void Awake()
    {
        playerTransform = FindObjectOfType<PlayerMovement>().transform;
        numOfPlayers = levelColors.Length;
        InstanciatePlayers();
    }
    private void InstanciatePlayers()
    {
        // The player's first color goes through the PlayerShooting that its PlayerMovement's
        // mirrorPlayer points to.
        PlayerShooting playerShooting = playerTransform.GetComponent<PlayerMovement>().mirrorPlayer.playerShooting;

        if (numOfPlayers <= 1)
        {
            playerShooting.color = levelColors[0];
            playerShooting.playerRenderer.material = levelColors[0].colorMaterial;
            // Disabling stops Update, so no repositioning happens for a one-color level.
            this.enabled = false;
        }
        else
        {
            playerShooting.color = levelColors[0];
            playerShooting.playerRenderer.material = levelColors[0].colorMaterial;
            for (int i = 0; i < numOfPlayers - 1; i++)
            {
                Transform point = Instantiate(simetryPointPrefab, Vector3.zero, Quaternion.identity).transform;
                pointTransforms.Add(point);
            }
            // Points are placed before the mirror characters spawn, so each one appears on its
            // point.
            CalculatePositions();
            for (int i = 0; i < numOfPlayers - 1; i++)
            {
                Vector3 pos = new Vector3(pointTransforms[i].position.x, playerTransform.position.y,pointTransforms[i].position.z);
                
                var mirrorPlayer = Instantiate(mirrorPlayerPrefab, pos, Quaternion.identity).GetComponent<MirrorPlayer>();
                mirrorPlayer.targetPos = pointTransforms[i];
                mirrorPlayer.GetComponent<PlayerShooting>().color = levelColors[i+1];
                mirrorPlayer.GetComponent<PlayerShooting>().playerRenderer.material = levelColors[i+1].colorMaterial;

                // Links each point to its mirror character.
                pointTransforms[i].GetComponent<SimetryPoint>().mirrorPlayer = mirrorPlayer.transform;
            }
        }
    }
    private void Update()
    {
        CalculatePositions();
    }
    private void CalculatePositions()
    {
        CalculateAngleDif();
        CalculateR();

        for (int i = 0; i < pointTransforms.Count; i++)
        {
            // The step is integer division: with 3 players and the player at 30°, points sit at
            // 150° and 270°, while 7 players give truncated 51° steps.
            float adAngle = (angleDif + (i + 1) * 360 / numOfPlayers) * Mathf.Deg2Rad;
            float y = playerTransform.position.y;
            pointTransforms[i].position = CalculateNewPos(adAngle, y);
            pointTransforms[i].GetComponent<SimetryPoint>().angle = adAngle;
        }
    }

    private void CalculateAngleDif()
    {
        Vector2 refdir = Vector2.right;
        Vector2 playerdir = new Vector2(playerTransform.position.x, playerTransform.position.z);

        // The angle of the player's XZ position from the world origin, in the range 0 to 360.
        angleDif = Vector2.SignedAngle(refdir, playerdir);
        if(angleDif < 0)
        {
            angleDif += 360;
        }
    }
    private void CalculateR()
    {
        Vector2 playerPos = new Vector2(playerTransform.position.x, playerTransform.position.z);
        Vector2 refPos = new Vector2(transform.position.x, transform.position.z);

        // Radius of the circle: the player's horizontal distance from this object.
        r = Vector2.Distance(playerPos, refPos);
    }
    private Vector3 CalculateNewPos(float adAngle, float y)
    {
        // Positions are placed around the world origin in XZ, using the radius and the angle in
        // radians.
        float x = r * Mathf.Cos(adAngle);
        float z = r * Mathf.Sin(adAngle);

        return new Vector3(x, y, z);
    }
}
