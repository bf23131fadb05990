/*
 * Sets every primary and secondary color asset's material to that asset's own color at start. It
 * then takes the wanted color from the scene's Pedestal and uses it to tint the gradient,
 * background and crystal materials. Pedestal calls FindMixedColor to learn which secondary color
 * two held colors make.
 */
using UnityEngine;

public class ColorManager : MonoBehaviour
{
    private ColorSO wantedColor;
    public ColorSO[] primaryColors = new ColorSO[3];
    public SecondaryColorSO[] secondaryColors = new SecondaryColorSO[3];
    [SerializeField] private Material gradientMaterial;
    [SerializeField] private Material backgroundMaterial;
    [SerializeField] private Material cristalMaterial;

    private void Start()
    {
        foreach (var color in primaryColors)
        {
            color.colorMaterial.color = color.color;
        }
        foreach (var color in secondaryColors)
        {
            color.colorMaterial.color = color.color;
        }
        wantedColor = FindObjectOfType<Pedestal>().wantedColor;
        gradientMaterial.color = wantedColor.color;
        backgroundMaterial.color = wantedColor.color;
        cristalMaterial.color = wantedColor.color;
    }
    /// <summary>
    /// Returns the first secondary color whose mix pair matches the two inputs in either order, or
    /// null when none does.
    /// </summary>
    public ColorSO FindMixedColor(ColorSO color1, ColorSO color2)
    {
        foreach (var c in secondaryColors)
        {
            if (c.CheckCombination(color1, color2))
            {
                return c;
            }
        }
        return null;
    }
}
