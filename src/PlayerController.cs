/*
 * Shared base for both fighters. Input callbacks write the move and look fields and trigger shots,
 * and FixedUpdate applies movement and hands a resolved look direction to the subclass's Look.
 * Player 1 reads either the keyboard or the first gamepad; any other player reads only the second
 * gamepad. Shooting fires once per trigger press, and subclasses override Shoot and Move to add
 * costs, visuals or animation.
 */
using System;
using UnityEngine;
using UnityEngine.InputSystem;

public abstract class PlayerController : MonoBehaviour
{
 public float speed = 2;
 public GameObject bulletPrefab;
 public float moveVolume = 0.3f;
 public bool isPlayer1;
 public bool useKeyboard;

 Rigidbody2D rb;
 AudioSource audSrc;
 Vector2 lastLookDir;

 /// <summary>
 /// Only performed events write these, so each keeps the last value reported until the next
 /// performed event.
 /// </summary>
 Vector2 move, look;

 Xbox360Controls p1Controls;
 Xbox360Controls p2Controls;
 KeyboardControls keyboardControls;
 /// <summary>
 /// Latch that stops a held trigger from firing every callback; ControlShoot sets and clears it.
 /// </summary>
 bool hasShot;

 protected abstract void Look(Vector2 look);

 protected virtual void Awake()
 {
  rb = GetComponent<Rigidbody2D>();
  audSrc = GetComponent<AudioSource>();
  // Unity runs Awake before OnEnable, so the control objects exist by the time OnEnable enables
  // them.
  SetupControls(isPlayer1);
 }

 protected void FixedUpdate()
 {
  Move(move);
  Look(GetLookDirection());
 }

 protected virtual void Shoot()
 {
  //Shoot
  GameObject go = Instantiate(bulletPrefab, transform.position, Quaternion.identity);
  Rigidbody2D bulletRb = go.GetComponent<Rigidbody2D>();
  // Scaling before normalizing only fixes the direction; even the short fallback of length 0.15
  // ends up as a unit vector, so the force is always 500.
  Vector2 dir = GetLookDirection() * 10;
  dir = dir.normalized;
  bulletRb.AddForce(dir * 500);
 }

 protected virtual void Move(Vector2 move)
 {
  rb.velocity = move * speed;

  // Volume follows how much the fighter moves, diagonal moves included.
  audSrc.volume = Mathf.Clamp01(move.magnitude * moveVolume);
 }


 void SetupControls(bool p1)
 {
  if (p1 == true)
  {
   if (useKeyboard == true)
   {
    //Keyboard Controls
    print("Keyboard");
    keyboardControls = new KeyboardControls();
    keyboardControls.Gameplay.Move.performed += ctx => move = ctx.ReadValue<Vector2>();
    keyboardControls.Gameplay.Look.performed += ctx => look = ctx.ReadValue<Vector2>();
    keyboardControls.Gameplay.Shoot.performed += ctx => ControlShoot(ctx.ReadValue<float>());
    keyboardControls.Gameplay.Shoot.canceled += ctx => ControlShoot(ctx.ReadValue<float>());
   }
   else
   {
    p1Controls = new Xbox360Controls();
    p1Controls.Gameplay.Move.performed += ctx => { if (IsPlayer1Pad(ctx)) move = ctx.ReadValue<Vector2>(); };
    p1Controls.Gameplay.Look.performed += ctx => { if (IsPlayer1Pad(ctx)) look = ctx.ReadValue<Vector2>(); };
    p1Controls.Gameplay.Shoot.performed += ctx => { if (IsPlayer1Pad(ctx)) ControlShoot(ctx.ReadValue<float>()); };
    p1Controls.Gameplay.Shoot.canceled += ctx => { if (IsPlayer1Pad(ctx)) ControlShoot(ctx.ReadValue<float>()); };
   }
  }
  else
  {
   p2Controls = new Xbox360Controls();
   p2Controls.Gameplay.Move.performed += ctx => { if (IsPlayer2Pad(ctx)) move = ctx.ReadValue<Vector2>(); };
   p2Controls.Gameplay.Look.performed += ctx => { if (IsPlayer2Pad(ctx)) look = ctx.ReadValue<Vector2>(); };
   p2Controls.Gameplay.Shoot.performed += ctx => { if (IsPlayer2Pad(ctx)) ControlShoot(ctx.ReadValue<float>()); };
   p2Controls.Gameplay.Shoot.canceled += ctx => { if (IsPlayer2Pad(ctx)) ControlShoot(ctx.ReadValue<float>()); };
  }
 }

 bool IsPlayer1Pad(InputAction.CallbackContext ctx)
 {
  return (ctx.control.device == Gamepad.all[0]);
 }

 bool IsPlayer2Pad(InputAction.CallbackContext ctx)
 {
  // With fewer than two pads connected, player 2 ignores all input.
  if (Gamepad.all.Count < 2)
   return false;
  return (ctx.control.device == Gamepad.all[1]);
 }

 private void OnEnable()
 {
  if (p1Controls != null)
   p1Controls.Enable();
  if (p2Controls != null)
   p2Controls.Enable();
  if (keyboardControls != null)
   keyboardControls.Enable();
 }

 private void OnDisable()
 {
  if (p1Controls != null)
   p1Controls.Disable();
  if (p2Controls != null)
   p2Controls.Disable();
  if (keyboardControls != null)
   keyboardControls.Disable();
 }

 void ControlShoot(float trigger)
 {
  // Fires on a press above 0.1, then re-arms only once the trigger falls below 0.05. For example,
  // 0.8 fires, 0.07 does nothing, and 0.02 re-arms it.
  if (trigger > 0.1f && hasShot == false)
  {
   Shoot();
   hasShot = true;
  }
  else
  {
   if (trigger < 0.05f)
    hasShot = false;
  }
 }


 protected Vector2 GetLookDirection()
 {
  // Priority runs look stick, then movement, then the last direction used. The 0.05 threshold
  // ignores stick drift.
  if (look.magnitude > 0.05f)
  {
   lastLookDir = look;
   return look;
  }
  else if (move.magnitude > 0.05f)
  {
   lastLookDir = move;
   return move;
  }
  else
  {
   if (lastLookDir != Vector2.zero)
    return lastLookDir;
  }
  // With no input ever received, aims along the object's negative right axis at length 0.15 and
  // remembers it.
  lastLookDir = transform.right * -0.15f;
  return lastLookDir;
 }

}
