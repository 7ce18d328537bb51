/// <summary>
/// The gamepad's input actions: Move on the left stick, Look on the right stick, Shoot on the
/// right trigger.
/// </summary>
public class Xbox360Controls
{
 public readonly GameplayActions Gameplay = new GameplayActions("<Gamepad>/leftStick", "<Gamepad>/rightStick", "<Gamepad>/rightTrigger");

 public void Enable() => Gameplay.Enable();

 public void Disable() => Gameplay.Disable();
}
