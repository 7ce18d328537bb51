/*
 * Snowman health that resizes the controller's visuals and collider after every change and loads
 * scene index 2 on death.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SnowmanHealth : PlayerHealth
{
 SnowmanController ctrl;

 void Awake()
 {
  ctrl = GetComponent<SnowmanController>();
 }
 public override void AdjustHealth(int adj)
 {
  // The base can call Death before the resize runs.
  base.AdjustHealth(adj);
  ctrl.SetSnowSize();
 }

 protected override void Death()
 {
  SceneManager.LoadScene(2);
 }
}
