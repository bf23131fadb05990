/*
 * Sets the animator's "Run" flag from move input each frame. The input map exists from Awake and
 * is live only while the component is enabled. Any nonzero stick or key input counts as running.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    private PlayerMoveMap playerMoveMap;
    [SerializeField] private Animator animator;

    private void Awake()
    {
        playerMoveMap = new PlayerMoveMap();
    }
    private void OnEnable()
    {
        playerMoveMap.Enable();
    }
    private void OnDisable()
    {
        playerMoveMap.Disable();
    }
    private void Update()
    {
        if(playerMoveMap.Main.Move.ReadValue<Vector2>() == Vector2.zero)
        {
            animator.SetBool("Run", false);
        }
        else
        {
            animator.SetBool("Run", true);
        }
    }
}
