using System.Linq;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

/// <summary>
/// The engine's part: builds the game's scenes in code by build index (0 the arena, 1 after the
/// yeti's defeat, 2 after the snowman's) and connects the devices. No art.
/// </summary>
public static class Scenes
{
 public const int Ground = 8;
 public static readonly Keyboard keyboard = new Keyboard();

 /// <summary>
 /// Connects the keyboard and the gamepads and loads the arena; its scripts wake on the next frame.
 /// </summary>
 public static void Start(int pads = 2)
 {
  Gamepad.all.Clear();
  for (int i = 0; i < pads; i++)
   Gamepad.all.Add(new Gamepad());
  Engine.scenes = new System.Action[] { Arena, () => End("Snowman wins"), () => End("Yeti wins") };
  SceneManager.LoadScene(0);
  Engine.Frame();
 }

 static void Arena()
 {
  var wallPrefab = Make("Wall", "Wall", active: false);
  wallPrefab.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
  var wall = wallPrefab.AddComponent<Wall>();
  for (int y = -2; y <= 2; y += 2)
   Object.Instantiate(wallPrefab, new Vector3(0, y, 0), Quaternion.identity);
  for (int x = -10; x <= -2; x++)
   for (int y = -5; y <= 5; y++)
    Tile(Make("Snow", "Snow", x: x, y: y));

  var snowman = Make("Snowman", "Snowman", x: -5);
  snowman.AddComponent<Rigidbody2D>();
  snowman.AddComponent<AudioSource>();
  snowman.AddComponent<CircleCollider2D>().radius = 1.25f;
  snowman.AddComponent<SnowmanHealth>();
  var controller = snowman.AddComponent<SnowmanController>();
  controller.isPlayer1 = true;
  controller.useKeyboard = true;
  controller.ball = Make("Ball", parent: snowman.transform).transform;
  controller.face = Make("Face", parent: snowman.transform).AddComponent<SpriteRenderer>();
  controller.butt = Make("Butt", parent: snowman.transform).AddComponent<SpriteRenderer>();
  controller.shootDirArrow = Make("Arrow", parent: snowman.transform).transform;
  controller.groundMask = 1 << Ground;
  controller.castRadius = 0.5f;
  controller.grassPrefab = Tile(Make("Grass", "Grass", active: false));
  controller.rockPrefab = Make("Rock", "Rock", active: false);
  controller.rockPrefab.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
  controller.rockPrefab.AddComponent<RockPickup>();
  controller.bulletPrefab = Shot("Snowball", "Yeti", 10, wall);

  var yeti = Make("Yeti", "Yeti", x: 5);
  yeti.AddComponent<Rigidbody2D>();
  yeti.AddComponent<AudioSource>();
  yeti.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
  var body = Make("Body", parent: yeti.transform);
  body.AddComponent<Animator>();
  var health = yeti.AddComponent<YetiHealth>();
  health.limbsToLose = Enumerable.Range(0, 4).Select(i => Make("Limb" + i, parent: body.transform)).ToArray();
  health.srs = health.limbsToLose.Select(limb => limb.AddComponent<SpriteRenderer>()).ToArray();
  var yetiController = yeti.AddComponent<YetiController>();
  yetiController.rockIcon = Make("RockIcon", parent: yeti.transform);
  yetiController.dirArrow = Make("Arrow", parent: yeti.transform).transform;
  yetiController.bulletPrefab = Shot("RockBullet", "Snowman", 20, null);
 }

 static void End(string winner)
 {
  System.Console.WriteLine(winner);
  Make("Menu").AddComponent<Menu>();
 }

 static GameObject Make(string name, string tag = "Untagged", Transform parent = null, float x = 0, float y = 0, bool active = true)
 {
  var go = new GameObject(name) { tag = tag };
  go.transform.parent = parent;
  go.transform.localPosition = new Vector3(x, y, 0);
  go.SetActive(active);
  return go;
 }

 static GameObject Tile(GameObject go)
 {
  go.layer = Ground;
  go.AddComponent<BoxCollider2D>();
  return go;
 }

 static GameObject Shot(string tag, string tagToHit, int damage, Wall wall)
 {
  var go = Make(tag, tag, active: false);
  Make("Light", parent: go.transform);
  go.AddComponent<Rigidbody2D>();
  go.AddComponent<CircleCollider2D>().radius = 0.25f;
  var bullet = go.AddComponent<Bullet>();
  bullet.tagToHit = tagToHit;
  bullet.damage = damage;
  bullet.wall = wall;
  bullet.hit = new AudioClip { name = "hit" };
  bullet.shoot = new AudioClip { name = "shoot" };
  return go;
 }

 public static void Wait(float seconds)
 {
  for (int i = 0; i < System.Math.Round(seconds / Engine.Step); i++)
   Engine.Frame();
 }

 public static GameObject Find(string tag) => GameObject.FindGameObjectsWithTag(tag)[0];

 public static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

 /// <summary>
 /// The build index and, in the arena, each fighter's health, position and rolling volume, the
 /// yeti's rock, and the tiles and bullets.
 /// </summary>
 public static string Status()
 {
  var line = "scene " + Engine.scene;
  if (Engine.scene != 0)
   return line;
  var rock = Find("Yeti").GetComponent<YetiController>().rockIcon.activeInHierarchy;
  return line + Fighter("Snowman") + Fighter("Yeti") + (rock ? " holds a rock" : " no rock") + " |"
   + string.Concat(new[] { "Snow", "Grass", "Rock", "Wall" }.Select(tag => $" {tag.ToLower()} {Count(tag)}"))
   + $" bullets {Count("Snowball") + Count("RockBullet")}";
 }

 static string Fighter(string tag)
 {
  var go = Find(tag);
  var at = go.transform.position;
  return $" | {tag.ToLower()} {go.GetComponent<PlayerHealth>().curHealth} at ({at.x:0.00}, {at.y:0.00}) volume {go.GetComponent<AudioSource>().volume:0.00}";
 }
}
