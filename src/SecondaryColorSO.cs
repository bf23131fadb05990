/*
 * A color made from two others, matched by colorName and not by asset identity.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "SecondaryColor")]
public class SecondaryColorSO : ColorSO
{
    public ColorSO[] mixColors = new ColorSO[2];


    public bool CheckCombination(ColorSO color1, ColorSO color2)
    {
        // The order does not matter: with mixColors A,B, passing B,A also returns true.
        if ((color1.colorName == mixColors[0].colorName && color2.colorName == mixColors[1].colorName) || (color1.colorName == mixColors[1].colorName && color2.colorName == mixColors[0].colorName))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
