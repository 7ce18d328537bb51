/*
 * The snowman fighter, whose ball size follows health. Each physics step, Move casts a circle
 * under the ball. Snow tiles found there are destroyed for 1 health each, grass is laid once per
 * step, and rocks may spawn. Look places the face or back sprite toward the aim, and each shot
 * costs 5 health.
 */
using System.Collections.Generic;
using UnityEngine;

public class SnowmanController : PlayerController
{
 [Header("Visual Stuff")]
 public SpriteRenderer face;
 public SpriteRenderer butt;
 public Transform ball;
 public Transform shootDirArrow;
 Vector2 snowballSize = Vector2.one;
 CircleCollider2D col;
 SnowmanHealth health;

 [Header("Path Stuff")]
 public LayerMask groundMask;
 public float castRadius = 1;
 Vector2 castOrigin;
 public GameObject grassPrefab;
 public GameObject snowPrefab;
 public GameObject rockPrefab;
 public int sinceLastRock = 0;

 protected override void Awake()
 {
  base.Awake();
  col = GetComponent<CircleCollider2D>();
  health = GetComponent<SnowmanHealth>();
 }

 protected override void Look(Vector2 look)
 {
  Debug.DrawRay(transform.position, look, Color.green);
  shootDirArrow.up = look;
  if (face != null)
  {
   face.gameObject.SetActive(true);
   butt.gameObject.SetActive(true);
   // When aiming upward, only the back shows, offset opposite the aim. Otherwise the face shows on
   // the aim side. Offsets scale x by 1.65 and y by 0.5 of the current size.
   if (look.y > 0)
   {
    face.gameObject.SetActive(false);
    Vector2 pos = look;
    pos.x = (snowballSize.x * look.x) * 1.65f;
    pos.y = (snowballSize.y * look.y) * 0.5f;
    butt.transform.localPosition = -pos;
   }
   else
   {
    butt.gameObject.SetActive(false);
    Vector2 pos = look;
    pos.x = (snowballSize.x * look.x) * 1.65f;
    pos.y = (snowballSize.y * look.y) * 0.5f;
    face.transform.localPosition = pos;
   }
  }
 }


 protected override void Shoot()
 {
  // Requiring more than minHealth + 5 means the −5 cost can never push health below the minimum
  // and call Death.
  if (health.curHealth > health.minHealth + 5)
  {
   health.AdjustHealth(-5);
   base.Shoot();
  }
 }


 public void SetSnowSize()
 {
  // Size is health / 100, so 100 health gives scale 1 and 150 gives 1.5. The collider radius grows
  // with it.
  snowballSize = Vector2.one * (health.curHealth / 100f);
  ball.transform.localScale = snowballSize ;
  face.transform.localScale = snowballSize * 0.5f;
  butt.transform.localScale = snowballSize * 0.5f;
  shootDirArrow.localScale = snowballSize * 1.1f;
  col.radius = snowballSize.x * 1.25f;
 }

 protected override void Move(Vector2 move)
 {
  base.Move(move);
  // The cast sits one size unit below the centre, at the bottom of the ball.
  castOrigin = (Vector2)transform.position + Vector2.down * snowballSize.x;
  // A zero-distance cast acts as an overlap test at castOrigin.
  RaycastHit2D[] hits = Physics2D.CircleCastAll(castOrigin, castRadius, Vector2.up, 0, groundMask);

  if (hits.Length > 0)
  {
   List<string> tags = new List<string>();
   for (int i = 0; i < hits.Length; i++)
   {
    tags.Add(hits[i].transform.tag);
   }
   for (int i = 0; i < tags.Count; i++)
   {
    if (tags[i] == "Snow")
    {
     health.AdjustHealth(1);
     Destroy(hits[i].transform.gameObject);
     // Grass is placed only when no grass tile overlaps, so standing on existing grass does not
     // stack more; the placed tile counts too, so several snow tiles in one step give one grass.
     if (!tags.Contains("Grass"))
     {
      Instantiate(grassPrefab, castOrigin, Quaternion.identity);
      tags.Add("Grass");
      SpawnRock();
     }

    }
   }
  }
  else
  {
   // When nothing on groundMask is under the ball, grass is laid and health rises anyway.
   SpawnRock();
   health.AdjustHealth(1);
   Instantiate(grassPrefab, castOrigin, Quaternion.identity);
  }
 }

 void SpawnRock()
 {
  // Random.Range with ints excludes the maximum, so this is a 1 in 11 chance. It is forced once
  // the counter reaches 20.
  if (Random.Range(1, 12) == 1 || sinceLastRock >= 20)
  {
   print("spawn rock");
   Instantiate(rockPrefab, castOrigin, Quaternion.identity);
   sinceLastRock = 0;
  }
  // Runs after a reset too, so the counter restarts at 1.
  sinceLastRock++;
 }

 private void OnDrawGizmos()
 {
  Gizmos.color = Color.red;
  Gizmos.DrawWireSphere(castOrigin, castRadius);
 }

}
