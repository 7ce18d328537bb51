/*
 * The yeti fighter carries at most one rock. Shooting throws it from the arrow tip and clears the
 * icon, and PickupRock restores both. Move drives the animator's idle flag and facing.
 */
using UnityEngine;

public class YetiController : PlayerController
{
 public GameObject rockIcon;
 public Transform dirArrow;

 bool hasRock = true;


 Animator anim;


 protected override void Awake()
 {
  base.Awake();
  anim = GetComponentInChildren<Animator>();
 }

 protected override void Look(Vector2 look)
 {
  // The arrow turns only while the rock icon is shown, that is, while a rock is held.
  if (rockIcon.activeInHierarchy)
   dirArrow.up = look;
 }

 protected override void Move(Vector2 move)
 {
  base.Move(move);
  //Move animator
  int animDirX = Mathf.RoundToInt(move.x * 1.5f);
  int animDirY = Mathf.RoundToInt(move.y * 1.5f);

  anim.SetBool("Idle", (move.magnitude < 0.05f));

  if (animDirX == 0 && animDirY == 1)//up
   anim.SetInteger("Dir", 0);
  if (animDirX == 0 && animDirY == -1)//Down
   anim.SetInteger("Dir", 2);
  // The horizontal checks run last, so on diagonals left or right wins.
  if (animDirX == 1)//right
   anim.SetInteger("Dir", 1);
  if (animDirX == -1)//left
   anim.SetInteger("Dir", 3);
 }

 protected override void Shoot()
 {
  if (hasRock)
  {
   hasRock = false;
   rockIcon.SetActive(hasRock);
   GameObject go = Instantiate(bulletPrefab, dirArrow.position, Quaternion.identity);
   Rigidbody2D bulletRb = go.GetComponent<Rigidbody2D>();
   Vector2 dir = GetLookDirection() * 10;
   dir = dir.normalized;
   bulletRb.AddForce(dir * 600);
  }
 }

 public void PickupRock(GameObject rock)
 {
  // A yeti that already holds a rock leaves the pickup in place.
  if (!hasRock)
  {
   hasRock = true;
   rockIcon.SetActive(hasRock);
   Destroy(rock);
  }
 }

 void Update()
 {
 }
}
