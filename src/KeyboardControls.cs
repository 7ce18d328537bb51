/// <summary>
/// The keyboard's input actions: Move on WASD, Look on the arrow keys, Shoot on the space bar.
/// </summary>
public class KeyboardControls
{
 public readonly GameplayActions Gameplay = new GameplayActions("<Keyboard>/wasd", "<Keyboard>/arrows", "<Keyboard>/space");

 public void Enable() => Gameplay.Enable();

 public void Disable() => Gameplay.Disable();
}
