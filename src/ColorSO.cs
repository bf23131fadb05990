/*
 * Asset holding a color's display name, its value and its material.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Color")]
public class ColorSO : ScriptableObject
{
    public string colorName = "color name";
    public Color color;
    public Material colorMaterial;
}
