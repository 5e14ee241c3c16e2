// A plain stand-in for the Unity engine's maths, time and random values: only what GalraTix calls.
using System;

namespace UnityEngine {
#pragma warning disable CS0660, CS0661
  public struct Vector3 {
    public float x, y, z;

    public Vector3 ( float x, float y, float z ) {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
    public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
    public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

    public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }

    public float sqrMagnitude { get { return Dot(this, this); } }
    public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
    public Vector3 normalized {
      get {
        float _mag = magnitude;
        return _mag > 1e-5f ? this*(1f/_mag) : zero;
      }
    }

    public static Vector3 operator + ( Vector3 a, Vector3 b ) { return new Vector3(a.x+b.x, a.y+b.y, a.z+b.z); }
    public static Vector3 operator - ( Vector3 a, Vector3 b ) { return new Vector3(a.x-b.x, a.y-b.y, a.z-b.z); }
    public static Vector3 operator * ( Vector3 a, float d ) { return new Vector3(a.x*d, a.y*d, a.z*d); }
    public static bool operator == ( Vector3 a, Vector3 b ) { return a.x == b.x && a.y == b.y && a.z == b.z; }
    public static bool operator != ( Vector3 a, Vector3 b ) { return !(a == b); }

    public static Vector3 Cross ( Vector3 a, Vector3 b ) {
      return new Vector3(a.y*b.z - a.z*b.y, a.z*b.x - a.x*b.z, a.x*b.y - a.y*b.x);
    }

    public static float Dot ( Vector3 a, Vector3 b ) {
      return a.x*b.x + a.y*b.y + a.z*b.z;
    }

    /// <summary>
    /// Unsigned angle in degrees; 0 when either vector is zero.
    /// </summary>
    public static float Angle ( Vector3 from, Vector3 to ) {
      float _den = (float)Math.Sqrt(from.sqrMagnitude*to.sqrMagnitude);
      if ( _den < 1e-15f ) {
        return 0f;
      }
      float _cos = Math.Clamp(Dot(from, to)/_den, -1f, 1f);
      return (float)(Math.Acos(_cos)*180.0/Math.PI);
    }

    public override string ToString () {
      return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }
  }
#pragma warning restore CS0660, CS0661

  public struct Vector2 {
    public float x, y;

    public Vector2 ( float x, float y ) {
      this.x = x;
      this.y = y;
    }

    public static float Angle ( Vector2 from, Vector2 to ) {
      return Vector3.Angle(new Vector3(from.x, from.y, 0f), new Vector3(to.x, to.y, 0f));
    }
  }

  /// <summary>
  /// An axis-aligned box: centre and half its size on each axis.
  /// </summary>
  public struct Bounds {
    public Vector3 center;
    public Vector3 extents;

    public Bounds ( Vector3 center, Vector3 size ) {
      this.center = center;
      extents = size*0.5f;
    }
  }

  /// <summary>
  /// A bit mask of layers: bit n set means layer n is in it.
  /// </summary>
  public struct LayerMask {
    public int value;

    public static implicit operator int ( LayerMask mask ) { return mask.value; }
    public static implicit operator LayerMask ( int value ) { return new LayerMask { value = value }; }
  }

  public static class Time {
    /// <summary>
    /// Length of the current frame in seconds; the host sets it before each frame.
    /// </summary>
    public static float deltaTime { get; set; }
  }

  public static class Random {
    private static System.Random m_random = new System.Random();

    /// <summary>
    /// A whole number from min up to max, max excluded.
    /// </summary>
    public static int Range ( int min, int max ) {
      return m_random.Next(min, max);
    }
  }
}
