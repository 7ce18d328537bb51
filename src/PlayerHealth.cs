/*
 * Keeps health within its limits and calls the subclass's Death when a change would take it below
 * the minimum.
 */
using UnityEngine;

public abstract class PlayerHealth : MonoBehaviour
{
 public int curHealth = 100;
 public int maxHealth = 200;
 public int minHealth;

 protected abstract void Death();

 public virtual void AdjustHealth(int adj)
 {
  curHealth += adj;
  if (curHealth > maxHealth)
   curHealth = maxHealth;
  // Death runs only on going below minHealth, not on landing exactly on it. For example, 3 − 5 =
  // −2 clamps to 0 and calls Death.
  if (curHealth < minHealth)
  {
   curHealth = minHealth;
   Death();
  }
 }
}
