using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sits beside TransitionCanvas; each transition clip ends in an animation event that calls one of
/// these methods, so their names differ from TransitionCanvas's own.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public int sceneIndexToLoad;

    public void LoadNextScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void ReloadScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void LoadFirstScene()
    {
        SceneManager.LoadScene(1);
    }

    public void LoadSelectedScene()
    {
        SceneManager.LoadScene(sceneIndexToLoad);
    }
}
