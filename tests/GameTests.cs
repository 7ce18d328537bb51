using System;
using System.IO;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job played as in the example: the same scenes, devices set as a player would, frames run.
public class GameTests
{
 readonly StringWriter output = new StringWriter();

 public GameTests() => Console.SetOut(output);

 static void Wait(float seconds)
 {
  for (int i = 0; i < Math.Round(seconds / Engine.Step); i++)
   Engine.Frame();
 }

 static GameObject Find(string tag) => GameObject.FindGameObjectsWithTag(tag)[0];

 [Fact]
 public void StartLoadsTheArenaAndWasdMovesTheSnowman()
 {
  Scenes.Start();
  Wait(0.02f);
  Assert.Equal(0, Engine.scene);
  Assert.Contains("Keyboard", output.ToString());
  Scenes.keyboard.Set("wasd", new Vector2(1, 0));
  Wait(1);
  Assert.Equal(-3, Find("Snowman").transform.position.x, 0.01);
 }

 [Fact]
 public void FightersMoveAtSpeedAndTheYetiAnimatesItsDirection()
 {
  Scenes.Start();
  Wait(0.02f);
  var pad = Gamepad.all[1];
  var animator = Find("Yeti").transform.GetComponentInChildren<Animator>();
  foreach (var (x, y, dir) in new[] { (0f, 0.6f, 0), (0.6f, 0f, 1), (0f, -0.6f, 2), (-0.6f, 0f, 3) })
  {
   pad.Set("leftStick", new Vector2(x, y));
   Wait(0.02f);
   Assert.Equal((false, dir), (animator.GetBool("Idle"), animator.GetInteger("Dir")));
  }
  pad.Set("leftStick", new Vector2(0, -1));
  Wait(0.5f);
  Assert.Equal(-1, Find("Yeti").transform.position.y, 2);
  pad.Set("leftStick", Vector2.zero);
  Wait(0.02f);
  Assert.True(animator.GetBool("Idle"));
  // The rolling sound follows how much the fighter moves, diagonal moves included.
  Scenes.keyboard.Set("wasd", new Vector2(0.7f, -0.7f));
  Wait(0.02f);
  Assert.Equal(0.297, Find("Snowman").GetComponent<AudioSource>().volume, 3);
 }
}
