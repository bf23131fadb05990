/*
 * Picks a random mesh at start, testing entries from last to first so later entries take
 * precedence.
 */
using UnityEngine;

public class ModelRandomizer : MonoBehaviour
{
    [SerializeField] private randomMesh[] meshes;
    [SerializeField] private MeshFilter meshFilter;
    private void Start()
    {
        for (int i = meshes.Length - 1; i >= 0; i--)
        {
            // Each entry gets its own roll from 0 to 99, so a chance of 100 always passes and a
            // chance of 0 still passes when the roll is 0.
            int randInt = Random.Range(0, 100);
            if (meshes[i].chance >= randInt)
            {
                meshFilter.mesh = meshes[i].mesh;
                // If no entry passes, the mesh filter keeps its existing mesh.
                return;
            }
        }
    }
}

[System.Serializable]
public class randomMesh
{
    public Mesh mesh;
    [Range(0, 100)]public int chance;
}
