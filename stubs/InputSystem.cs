// Stand-in for the Unity input system (no engine here): a device sets a named control, and each enabled action bound to it reports the change.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
 public class InputDevice
 {
  public void Set(string control, object value)
  {
   var ctx = new InputAction.CallbackContext { control = new InputControl { device = this }, value = value };
   foreach (var action in InputAction.enabled.Where(a => a.binding == $"<{GetType().Name}>/{control}").ToList())
   {
    action.performed?.Invoke(ctx);
    // A zero value fires performed, then canceled, in this stub; Unity reports only canceled when
    // a value action returns to its default.
    if (value is 0f or Vector2(0, 0))
     action.canceled?.Invoke(ctx);
   }
  }
 }

 public class Keyboard : InputDevice { }

 public class Gamepad : InputDevice
 {
  public static readonly List<Gamepad> all = new();
 }

 public class InputControl
 {
  public InputDevice device;
 }

 public class InputAction
 {
  internal static readonly HashSet<InputAction> enabled = new();
  internal readonly string binding;
  public Action<CallbackContext> performed, canceled;

  public InputAction(string name = null, string binding = null) => this.binding = binding;
  public void Enable() => enabled.Add(this);
  public void Disable() => enabled.Remove(this);

  public struct CallbackContext
  {
   public InputControl control;
   internal object value;
   public T ReadValue<T>() => (T)value;
  }
 }
}
