// Stands in for UnityEngine.Quaternion.
using System;

namespace UnityEngine
{
  public struct Quaternion
  {
    public float x;
    public float y;
    public float z;
    public float w;

    public Quaternion(float x, float y, float z, float w)
    {
      this.x = x;
      this.y = y;
      this.z = z;
      this.w = w;
    }

    public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

    /// <summary>
    /// Rotation of z degrees around z, then x around x, then y around y (Unity's order).
    /// </summary>
    public static Quaternion Euler(float x, float y, float z)
    {
      return Mul(Mul(Axis(0f, 1f, 0f, y), Axis(1f, 0f, 0f, x)), Axis(0f, 0f, 1f, z));
    }

    /// <summary>
    /// Normalised linear blend along the shorter arc, t clamped to [0, 1]; close enough to a slerp here.
    /// </summary>
    public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
    {
      t = Mathf.Clamp(t, 0f, 1f);
      float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0f ? -1f : 1f;
      Quaternion q = new Quaternion(a.x + (s * b.x - a.x) * t, a.y + (s * b.y - a.y) * t,
        a.z + (s * b.z - a.z) * t, a.w + (s * b.w - a.w) * t);
      float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
      return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
    }

    private static Quaternion Axis(float ax, float ay, float az, float degrees)
    {
      double half = degrees * Math.PI / 360.0;
      float s = (float)Math.Sin(half);
      return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
    }

    private static Quaternion Mul(Quaternion a, Quaternion b)
    {
      return new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }
  }
}
