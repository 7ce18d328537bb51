/*
 * Yeti health that hides the next limb in limbsToLose on every AdjustHealth call, heals included,
 * until all are gone. On death it loads scene index 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class YetiHealth : PlayerHealth
{
 public GameObject[] limbsToLose;
 int limbsLost;
 public SpriteRenderer[] srs;

 public override void AdjustHealth(int adj)
 {
  base.AdjustHealth(adj);

  if (limbsLost < limbsToLose.Length)
  {
   limbsToLose[limbsLost].SetActive(false);
   limbsLost++;
  }
 }

 protected override void Death()
 {
  SceneManager.LoadScene(1);
 }

 public void Flash()
 {
  StartCoroutine(_Flash());
 }

 IEnumerator _Flash()
 {
  // Flash tints every listed sprite red for 0.1 seconds, then sets it to white rather than its
  // previous colour.
  for (int i = 0; i < srs.Length; i++)
  {
   srs[i].color = Color.red;
  }
  yield return new WaitForSeconds(0.1f);
  for (int i = 0; i < srs.Length; i++)
  {
   srs[i].color = Color.white;
  }
 }
}
