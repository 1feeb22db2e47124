// Stands in for UnityEngine.Mathf.
using System;

namespace UnityEngine
{
  public static class Mathf
  {
    public static float Clamp(float value, float min, float max)
    {
      return value < min ? min : value > max ? max : value;
    }

    public static int Clamp(int value, int min, int max)
    {
      return value < min ? min : value > max ? max : value;
    }

    /// <summary>
    /// Interpolates with t clamped to [0, 1].
    /// </summary>
    public static float Lerp(float a, float b, float t)
    {
      return a + (b - a) * Clamp(t, 0f, 1f);
    }

    /// <summary>
    /// Goes from 0 up to length and back down as t grows.
    /// </summary>
    public static float PingPong(float t, float length)
    {
      float m = t - (float)Math.Floor(t / (length * 2f)) * length * 2f;
      return length - Math.Abs(m - length);
    }

    public static float Sin(float f) { return (float)Math.Sin(f); }

    public static int Min(int a, int b) { return Math.Min(a, b); }

    public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }

    public static int FloorToInt(float f) { return (int)Math.Floor(f); }

    /// <summary>
    /// Halves round to the even number, as in Unity.
    /// </summary>
    public static int RoundToInt(float f) { return (int)Math.Round(f); }
  }
}
