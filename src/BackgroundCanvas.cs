/*
 * Turns the assigned canvas on at start and renders it through the main camera.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class BackgroundCanvas : MonoBehaviour
{
    [SerializeField] private Canvas canvas;
    private void Start()
    {
        canvas.enabled = true;
        canvas.worldCamera = Camera.main;
    }
}
