using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using static Scenes;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job played as in the example: the same scenes, devices set as a player would, frames run.
public class GameTests
{
 readonly StringWriter output = new StringWriter();
 readonly Keyboard keys = keyboard;

 public GameTests() => Console.SetOut(output);

 static T Get<T>(string tag) => Find(tag).GetComponent<T>();

 static (double, double) At(string tag) => At(Find(tag));

 static (double, double) At(GameObject go) => (Math.Round(go.transform.position.x, 2), Math.Round(go.transform.position.y, 2));

 // The arena with its scripts awake: the snowman on snow at (-5, 0), the yeti at (5, 0).
 static void Play(int pads = 2)
 {
  Start(pads);
  Wait(0.02f);
 }

 [Fact]
 public void StartWiresPlayer1ToTheKeyboardAndPlayer2ToTheSecondPadOnly()
 {
  Play();
  Assert.Equal(0, Engine.scene);
  Assert.Contains("Keyboard", output.ToString());
  keys.Set("wasd", new Vector2(1, 0));
  Gamepad.all[0].Set("leftStick", new Vector2(0, 1));
  Wait(1);
  Assert.Equal((-3d, 0d), At("Snowman"));
  Assert.Equal((5d, 0d), At("Yeti"));
  Gamepad.all[1].Set("leftStick", new Vector2(-1, 0));
  Wait(1);
  Assert.Equal((3d, 0d), At("Yeti"));

  // Without the keyboard, player 1 takes the first pad; a missing second pad moves nothing.
  Start(1);
  Get<SnowmanController>("Snowman").useKeyboard = false;
  Wait(0.02f);
  keys.Set("wasd", new Vector2(0, 1));
  Gamepad.all[0].Set("leftStick", new Vector2(1, 0));
  Wait(1);
  Assert.Equal((-3d, 0d), At("Snowman"));
  Assert.Equal((5d, 0d), At("Yeti"));
 }

 [Fact]
 public void FightersMoveAtSpeedAndTheYetiAnimatesItsDirection()
 {
  Play();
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
  Assert.Equal((5d, -1d), At("Yeti"));
  pad.Set("leftStick", Vector2.zero);
  Wait(0.02f);
  Assert.True(animator.GetBool("Idle"));
  // The rolling sound follows how much the fighter moves, diagonal moves included.
  keys.Set("wasd", new Vector2(0.7f, -0.7f));
  Wait(0.02f);
  Assert.Equal(0.297, Get<AudioSource>("Snowman").volume, 3);
 }

 [Fact]
 public void RollingOverSnowGrowsTheSnowmanAndLeavesGrassAndRocks()
 {
  Start();
  var snowman = Get<SnowmanController>("Snowman");
  snowman.sinceLastRock = 20;
  Wait(0.02f);
  Assert.Equal((98, 1, 1, 101), (Count("Snow"), Count("Grass"), Count("Rock"), Get<PlayerHealth>("Snowman").curHealth));
  Assert.Equal((1.01f, 1.2625f), (snowman.ball.localScale.x, Get<CircleCollider2D>("Snowman").radius));
  Assert.Equal(1, snowman.sinceLastRock);
  // Grown, it reaches the next tile down, where its grass already lies.
  Wait(0.02f);
  Assert.Equal((97, 1, 102), (Count("Snow"), Count("Grass"), Get<PlayerHealth>("Snowman").curHealth));
  // Bare ground gets grass too.
  snowman.transform.position = new Vector3(3, 3, 0);
  Wait(0.02f);
  Assert.Equal((2, 103), (Count("Grass"), Get<PlayerHealth>("Snowman").curHealth));
 }

 [Fact]
 public void LookWinsOverMoveThenTheLastDirectionAims()
 {
  Play();
  var snowman = Get<SnowmanController>("Snowman");
  var aim = () => (snowman.face.gameObject.activeInHierarchy, snowman.butt.gameObject.activeInHierarchy, Math.Round(snowman.shootDirArrow.eulerAngles.z));
  keys.Set("wasd", new Vector2(-1, 0));
  keys.Set("arrows", new Vector2(0, 1));
  Wait(0.02f);
  Assert.Equal((false, true, 0d), aim());
  keys.Set("arrows", Vector2.zero);
  Wait(0.02f);
  Assert.Equal((true, false, 90d), aim());
  keys.Set("wasd", Vector2.zero);
  Wait(0.02f);
  Assert.Equal((true, false, 90d), aim());

  // The yeti's arrow turns only while it holds a rock.
  var yeti = Get<YetiController>("Yeti");
  Gamepad.all[1].Set("rightStick", new Vector2(1, 0));
  Wait(0.02f);
  yeti.rockIcon.SetActive(false);
  Gamepad.all[1].Set("rightStick", new Vector2(0, 1));
  Wait(0.02f);
  Assert.Equal(-90, yeti.dirArrow.eulerAngles.z, 2);
 }

 [Fact]
 public void TheSnowmanThrowsOncePerPullForFiveHealth()
 {
  Play();
  var health = Get<PlayerHealth>("Snowman");
  keys.Set("arrows", new Vector2(0, 1));
  keys.Set("space", 1f);
  keys.Set("space", 0.5f);
  Assert.Equal((1, 96), (Count("Snowball"), health.curHealth));
  Assert.Equal(10, Get<Rigidbody2D>("Snowball").velocity.y, 3);
  keys.Set("space", 0f);
  keys.Set("space", 1f);
  Assert.Equal(2, Count("Snowball"));
  // At minHealth + 5 no snowball is thrown.
  keys.Set("space", 0f);
  health.curHealth = health.minHealth + 5;
  keys.Set("space", 1f);
  Assert.Equal((2, 5), (Count("Snowball"), health.curHealth));
 }

 [Fact]
 public void SnowballsHurtTheYetiFlashItAndTakeALimbEach()
 {
  Play();
  Find("Snowman").transform.position = new Vector3(2, 0, 0);
  keys.Set("arrows", new Vector2(1, 0));
  keys.Set("space", 1f);
  keys.Set("space", 0f);
  keys.Set("space", 1f);
  Wait(0.24f);
  var yeti = Get<YetiHealth>("Yeti");
  Assert.Equal(80, yeti.curHealth);
  Assert.Equal("hit", Get<AudioSource>("Snowball").clip.name);
  Assert.All(yeti.srs, sr => Assert.Equal(Color.red, sr.color));
  Assert.Equal(new[] { false, false, true, true }, yeti.limbsToLose.Select(limb => limb.activeInHierarchy));
  Wait(0.1f);
  Assert.All(yeti.srs, sr => Assert.Equal(Color.white, sr.color));
 }

 [Fact]
 public void ASnowballOnAWallAddsATileOneStepBackAndStops()
 {
  Play();
  keys.Set("arrows", new Vector2(1, 0));
  keys.Set("space", 1f);
  Wait(0.5f);
  var stopped = At("Snowball");
  Wait(0.2f);
  Assert.Equal(stopped, At("Snowball"));
  Assert.Contains((-2d, 0d), GameObject.FindGameObjectsWithTag("Wall").Select(At));
 }

 [Fact]
 public void TheYetiThrowsItsRockAndPicksUpAnotherOnlyEmptyHanded()
 {
  Play();
  var pad = Gamepad.all[1];
  var yeti = Get<YetiController>("Yeti");
  pad.Set("rightStick", new Vector2(0, 1));
  pad.Set("rightTrigger", 1f);
  Assert.False(yeti.rockIcon.activeInHierarchy);
  Assert.Equal(12, Get<Rigidbody2D>("RockBullet").velocity.y, 3);
  pad.Set("rightTrigger", 0f);
  pad.Set("rightTrigger", 1f);
  Assert.Equal(1, Count("RockBullet"));
  // Two rocks the snowman left on the yeti's way: it takes the first, the second stays.
  var rock = Get<SnowmanController>("Snowman").rockPrefab;
  UnityEngine.Object.Instantiate(rock, new Vector3(6.5f, 0, 0), Quaternion.identity);
  UnityEngine.Object.Instantiate(rock, new Vector3(8, 0, 0), Quaternion.identity);
  pad.Set("leftStick", new Vector2(1, 0));
  Wait(2);
  Assert.True(yeti.rockIcon.activeInHierarchy);
  Assert.Equal(new[] { (8d, 0d) }, GameObject.FindGameObjectsWithTag("Rock").Select(At).Where(at => at.Item1 > 0));
 }

 [Fact]
 public void ARockHurtsAndShrinksTheSnowman()
 {
  Play();
  // Above the snow, where a size change finds no more snow under the snowman.
  Find("Snowman").transform.position = new Vector3(-5, 8, 0);
  Find("Yeti").transform.position = new Vector3(-2, 8, 0);
  Wait(0.02f);
  Gamepad.all[1].Set("rightTrigger", 1f);
  Wait(0.3f);
  Assert.Equal(82, Get<PlayerHealth>("Snowman").curHealth);
  Assert.Equal(0.82f, Get<SnowmanController>("Snowman").ball.localScale.x, 3);
 }

 [Fact]
 public void ARockBreaksAWallAndStops()
 {
  Play();
  Gamepad.all[1].Set("rightTrigger", 1f);
  Wait(0.5f);
  var stopped = At("RockBullet");
  Wait(0.2f);
  Assert.Equal(stopped, At("RockBullet"));
  Assert.Equal(2, Count("Wall"));
  Assert.Contains("rock hit wall", output.ToString());
 }

 [Fact]
 public void EveryThrowIsGoneFiveSecondsLaterHitOrNot()
 {
  Play();
  keys.Set("arrows", new Vector2(0, -1));
  keys.Set("space", 1f);
  Gamepad.all[1].Set("rightTrigger", 1f);
  Wait(4.9f);
  Assert.Equal((1, 1), (Count("Snowball"), Count("RockBullet")));
  Wait(0.2f);
  Assert.Equal((0, 0), (Count("Snowball"), Count("RockBullet")));
 }

 [Fact]
 public void HealthIsCappedAndADefeatShowsTheWinnerThenRestarts()
 {
  Play();
  var snowman = Get<PlayerHealth>("Snowman");
  snowman.AdjustHealth(500);
  Assert.Equal(200, snowman.curHealth);
  snowman.AdjustHealth(-200);
  Wait(0.02f);
  Assert.Equal(0, Engine.scene);
  snowman.AdjustHealth(-10);
  Wait(0.02f);
  Assert.Equal(2, Engine.scene);
  Wait(1.1f);
  Assert.Equal(0, Engine.scene);
  Assert.Equal(((-5d, 0d), 100, 3), (At("Snowman"), Get<PlayerHealth>("Yeti").curHealth, Count("Wall")));
  Get<PlayerHealth>("Yeti").AdjustHealth(-101);
  Wait(0.02f);
  Assert.Equal(1, Engine.scene);
  Assert.Contains("Yeti wins", output.ToString());
  Assert.Contains("Snowman wins", output.ToString());
 }
}
