/*
 * Menu animator control: each method sets its own trigger and resets the other one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MainMenu : MonoBehaviour
{
    [SerializeField] Animator animator;
    public void ToMenu()
    {
        // Resetting the opposite trigger stops a stale earlier click from firing a second
        // transition.
        animator.SetTrigger("ToMenu");
        animator.ResetTrigger("ToLevelSelect");
    }
    public void ToLevelSelect()
    {
        animator.ResetTrigger("ToMenu");
        animator.SetTrigger("ToLevelSelect");
    }
}
