using UnityEngine.InputSystem;

/// <summary>
/// The Gameplay action map of both controls classes: Move and Look read a Vector2, Shoot a float.
/// </summary>
public class GameplayActions
{
 public readonly InputAction Move, Look, Shoot;

 public GameplayActions(string move, string look, string shoot)
 {
  Move = new InputAction("Move", binding: move);
  Look = new InputAction("Look", binding: look);
  Shoot = new InputAction("Shoot", binding: shoot);
 }

 public void Enable()
 {
  Move.Enable();
  Look.Enable();
  Shoot.Enable();
 }

 public void Disable()
 {
  Move.Disable();
  Look.Disable();
  Shoot.Disable();
 }
}
