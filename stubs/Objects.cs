// Stand-in for the Unity engine's objects and components (no engine here): only what the scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
 public class Object
 {
  public string name;
  internal bool dead;

  public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);

  public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
  {
   var go = original as GameObject ?? (original as Component).gameObject;
   var copy = go.Copy(null);
   copy.transform.localPosition = position;
   copy.SetActive(true);
   return original is GameObject ? copy as T : copy.components[go.components.IndexOf(original as Component)] as T;
  }
 }

 public class GameObject : Object
 {
  public string tag = "Untagged";
  public int layer;
  public readonly Transform transform;
  internal readonly List<Component> components = new();
  bool active = true;

  public GameObject(string name = "GameObject")
  {
   this.name = name;
   transform = AddComponent<Transform>();
   Engine.objects.Add(this);
  }

  public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
  public void SetActive(bool value) => active = value;
  public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

  public T AddComponent<T>() where T : Component, new()
  {
   var c = new T { gameObject = this };
   components.Add(c);
   return c;
  }

  public static GameObject[] FindGameObjectsWithTag(string tag) =>
   Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

  internal GameObject Copy(Transform parent)
  {
   var c = new GameObject(name) { tag = tag, layer = layer, active = active };
   c.transform.parent = parent;
   c.transform.localPosition = transform.localPosition;
   c.transform.localScale = transform.localScale;
   c.transform.eulerAngles = transform.eulerAngles;
   c.components.AddRange(components.Skip(1).Select(k => k.Clone(c)));
   foreach (var child in transform.children)
    child.gameObject.Copy(c.transform);
   return c;
  }
 }

 public class Component : Object
 {
  public GameObject gameObject { get; internal set; }
  internal int state;
  public Transform transform => gameObject.transform;
  public string tag => gameObject.tag;
  public bool CompareTag(string tag) => gameObject.tag == tag;
  public T GetComponent<T>() => gameObject.GetComponent<T>();

  public T GetComponentInChildren<T>() where T : class
  {
   var c = GetComponent<T>();
   foreach (var child in transform.children)
    c ??= child.GetComponentInChildren<T>();
   return c;
  }

  internal Component Clone(GameObject owner)
  {
   var c = (Component)MemberwiseClone();
   c.gameObject = owner;
   c.state = 0;
   return c;
  }
 }

 public class Transform : Component
 {
  public Vector3 localPosition, eulerAngles;
  public Vector3 localScale = new(1, 1, 1);
  internal readonly List<Transform> children = new();
  Transform parentTransform;

  public Transform parent
  {
   get => parentTransform;
   set
   {
    parentTransform?.children.Remove(this);
    parentTransform = value;
    value?.children.Add(this);
   }
  }

  public Vector3 position
  {
   get => parent == null ? localPosition : (Vector2)parent.position + localPosition;
   set => localPosition = parent == null ? value : (Vector2)value - parent.position;
  }

  public Vector3 up { set => eulerAngles = new(0, 0, MathF.Atan2(-value.x, value.y) * 180 / MathF.PI); }
  public Vector3 right => new(MathF.Cos(eulerAngles.z * MathF.PI / 180), MathF.Sin(eulerAngles.z * MathF.PI / 180), 0);
  public Transform GetChild(int index) => children[index];
 }

 public class MonoBehaviour : Component
 {
  public static void print(object message) => Console.WriteLine(message);
  public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
 }

 public class Rigidbody2D : Component
 {
  public Vector2 velocity;
  public void AddForce(Vector2 force) => velocity += force * Engine.Step;
 }

 public class Collider2D : Component
 {
  internal virtual Vector2 box => Vector2.one;
  internal Vector2 half => new(box.x * transform.localScale.x / 2, box.y * transform.localScale.y / 2);
 }

 public class BoxCollider2D : Collider2D
 {
  public Vector2 size = Vector2.one;
  internal override Vector2 box => size;
 }

 public class CircleCollider2D : Collider2D
 {
  public float radius = 0.5f;
  internal override Vector2 box => Vector2.one * (2 * radius);
 }

 public struct RaycastHit2D
 {
  public Transform transform;
 }

 public class AudioClip : Object { }

 public class AudioSource : Component
 {
  public float volume = 1;
  public AudioClip clip;
  public void PlayOneShot(AudioClip clip) => this.clip = clip;
 }

 public class SpriteRenderer : Component
 {
  public Color color = Color.white;
 }

 public class Animator : Component
 {
  readonly Dictionary<string, object> parameters = new();
  public void SetBool(string name, bool value) => parameters[name] = value;
  public void SetInteger(string name, int value) => parameters[name] = value;
  public bool GetBool(string name) => parameters.GetValueOrDefault(name) is true;
  public int GetInteger(string name) => parameters.GetValueOrDefault(name) as int? ?? 0;
 }
}
