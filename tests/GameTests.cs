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
}
