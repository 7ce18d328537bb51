// Stand-in for the Unity engine's value types and helpers (no engine here): only what the scripts call.
using System;

namespace UnityEngine
{
 public record struct Vector2(float x, float y)
 {
  public static Vector2 zero => new(0, 0);
  public static Vector2 one => new(1, 1);
  public static Vector2 up => new(0, 1);
  public static Vector2 down => new(0, -1);
  public float magnitude => MathF.Sqrt(x * x + y * y);
  public Vector2 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
  public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
  public static Vector2 operator -(Vector2 a, Vector2 b) => a + -b;
  public static Vector2 operator -(Vector2 a) => new(-a.x, -a.y);
  public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
  public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
  public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
 }

 public record struct Vector3(float x, float y, float z)
 {
  public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
 }

 public struct Quaternion
 {
  public static Quaternion identity => default;
 }

 public record struct Color(float r, float g, float b, float a = 1)
 {
  public static Color red => new(1, 0, 0);
  public static Color white => new(1, 1, 1);
  public static Color green => new(0, 1, 0);
 }

 public struct LayerMask
 {
  public int value;
  public static implicit operator int(LayerMask mask) => mask.value;
  public static implicit operator LayerMask(int value) => new() { value = value };
 }

 public static class Mathf
 {
  public static float Clamp01(float f) => Math.Clamp(f, 0, 1);
  public static int RoundToInt(float f) => (int)Math.Round(f);
 }

 public static class Random
 {
  static readonly System.Random random = new();
  public static int Range(int min, int max) => random.Next(min, max);
 }

 public class HeaderAttribute : Attribute
 {
  public HeaderAttribute(string header) { }
 }

 public class WaitForSeconds
 {
  public readonly float seconds;
  public WaitForSeconds(float seconds) => this.seconds = seconds;
 }

 public static class Debug
 {
  public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
 }

 public static class Gizmos
 {
  public static Color color;
  public static void DrawWireSphere(Vector3 center, float radius) { }
 }
}
