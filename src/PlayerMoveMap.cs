using UnityEngine.InputSystem;

/// <summary>
/// The game's input actions: one map, Main, with Move (a Vector2 from WASD, the arrows or the left
/// stick) and Shoot (a button). Each owner enables and disables its own copy with itself.
/// </summary>
public class PlayerMoveMap
{
    public MainActions Main = new MainActions();

    public void Enable()
    {
        Main.Move.Enable();
        Main.Shoot.Enable();
    }
    public void Disable()
    {
        Main.Move.Disable();
        Main.Shoot.Disable();
    }

    public class MainActions
    {
        public InputAction Move = new InputAction("Move");
        public InputAction Shoot = new InputAction("Shoot");
    }
}
