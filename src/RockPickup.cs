/*
 * Hands this rock to any Yeti tagged collider that touches it.
 */
using UnityEngine;

public class RockPickup : MonoBehaviour
{
 private void OnTriggerEnter2D(Collider2D other)
 {
  if (other.CompareTag("Yeti"))
  {
   other.GetComponent<YetiController>().PickupRock(gameObject);
  }
 }
}
