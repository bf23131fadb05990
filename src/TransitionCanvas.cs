/*
 * Starts scene transitions by firing Animator triggers. In Awake it tints the swirl image with the
 * color wanted by the scene's Pedestal, which must exist. StartLoadLevel stores the target index
 * on the LevelManager found in the scene before firing LoadX.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransitionCanvas : MonoBehaviour
{
    [SerializeField]
    private LevelManager levelManager;

    [SerializeField]
    private Animator animator;

    [SerializeField] 
    private Image swirelImage;

    [SerializeField]
    private Image blackoutImage;

    ColorSO levelColor;

    private void Awake()
    {
        levelColor = FindObjectOfType<Pedestal>().wantedColor;

        swirelImage.color = levelColor.color;
    }

    public void EndLevel() 
    {
        animator.SetTrigger("EndScene");
    }

    public void ReloadLevel()
    {
        animator.SetTrigger("RestartScene");
    }

    public void LoadFirstLevel()
    {
        animator.SetTrigger("LoadFirst");
    }

    public void StartLoadLevel(int index)
    {
        FindObjectOfType<LevelManager>().sceneIndexToLoad = index;

        animator.SetTrigger("LoadX");
    }
}
