/*
 * Acts as the target that collects colored projectiles and decides win or loss. Each projectile
 * that hits it adds its color to a list and is destroyed. CheckColors then judges the list. A
 * primary wanted color is settled by the first hit alone. A secondary wanted color waits for two
 * hits and compares their mix from ColorManager; a third hit loses. Win and Lose hand the scene
 * change to TransitionCanvas.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Pedestal : MonoBehaviour
{
    /// <summary>
    /// Colors in the order they hit; only the first two are ever used.
    /// </summary>
    List<ColorSO> heldColors = new List<ColorSO>();

    private ColorManager colorManager;
    public ColorSO wantedColor;
    private bool primaryColor;

    private void Start()
    {
        colorManager = FindObjectOfType<ColorManager>();
        // Whether the target is a mix decides how many hits CheckColors waits for.
        if (wantedColor is SecondaryColorSO)
        {
            primaryColor = false;
        }
        else
        {
            primaryColor = true;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        var other = collision.gameObject;

        if (other.GetComponent<Projectyle>())
        {
            ColorSO color = other.GetComponent<Projectyle>().color;
            heldColors.Add(color);
            Destroy(other);
            CheckColors();
        }
    }

    private void CheckColors()
    {
        if (primaryColor)
        {
            // Compares the assets' object names, not colorName.
            if (heldColors[0].name == wantedColor.name)
            {
                Win();
            }
            else { Lose(); }
        }
        else if (heldColors.Count == 2)
        { 
            // The two colors match in either order, so two hits in the order blue then red make
            // the same mix as red then blue.
            ColorSO mixedColor = colorManager.FindMixedColor(heldColors[0], heldColors[1]);
            if (mixedColor != null && mixedColor.name == wantedColor.name)
            {
                Win();
            } 
            else { Lose(); }
        }
        else if (heldColors.Count > 2)
        {
            Lose();
        }
    }

    private bool CheckForProjectyles()
    {
        return true;
    }
    private void Win()
    {
        if (CheckForProjectyles())
        {
            FindObjectOfType<TransitionCanvas>().EndLevel();
            FindObjectOfType<SoundManager>().PlaySound("Win");
            Debug.Log("YOU WIN");
        }
    }

    private void Lose()
    {
        FindObjectOfType<TransitionCanvas>().ReloadLevel();
        Debug.Log("YOU LOSE");
    }
}
