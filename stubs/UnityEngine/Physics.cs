// A plain stand-in for the Unity engine's physics: box colliders, a ray against them, and
// Rigidbodies moved by their velocity (no gravity, no collisions). All share one static world.
using System;
using System.Collections.Generic;

namespace UnityEngine {
  public abstract class Collider : Component {
    public Collider () {
      Physics.m_colliders.Add(this);
    }

    public abstract Bounds bounds { get; }
  }

  public class BoxCollider : Collider {
    public Vector3 size = new Vector3(1f, 1f, 1f);

    public override Bounds bounds { get { return new Bounds(transform.position, size); } }
  }

  public class Rigidbody : Component {
    public Vector3 velocity;

    public Rigidbody () {
      Physics.m_rigidbodies.Add(this);
    }
  }

  public struct RaycastHit {
    public float distance;
    public Collider collider;
  }

  public static class Physics {
    internal static List<Collider> m_colliders = new List<Collider>();
    internal static List<Rigidbody> m_rigidbodies = new List<Rigidbody>();

    /// <summary>
    /// True when the ray meets, within maxDistance, the box of a collider on an active object whose
    /// layer is in layerMask; hit is the nearest. A box that holds the origin is not hit.
    /// </summary>
    public static bool Raycast ( Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask ) {
      hitInfo = new RaycastHit { distance = float.MaxValue };
      Vector3 _dir = direction.normalized;
      foreach ( Collider _collider in m_colliders ) {
        if ( !_collider.gameObject.activeSelf || (layerMask & (1 << _collider.gameObject.layer)) == 0 ) {
          continue;
        }
        Bounds _bounds = _collider.bounds;
        float _near = float.NegativeInfinity;
        float _far = float.PositiveInfinity;
        for ( int i=0; i<3; ++i ) {
          float _min = _bounds.center[i] - _bounds.extents[i] - origin[i];
          float _max = _bounds.center[i] + _bounds.extents[i] - origin[i];
          if ( Math.Abs(_dir[i]) < 1e-8f ) {
            if ( _min > 0f || _max < 0f ) {
              _near = float.PositiveInfinity;
            }
            continue;
          }
          float _t1 = _min/_dir[i];
          float _t2 = _max/_dir[i];
          _near = Math.Max(_near, Math.Min(_t1, _t2));
          _far = Math.Min(_far, Math.Max(_t1, _t2));
        }
        if ( _near >= 0f && _near <= _far && _near <= maxDistance && _near < hitInfo.distance ) {
          hitInfo.distance = _near;
          hitInfo.collider = _collider;
        }
      }
      return hitInfo.collider != null;
    }

    /// <summary>
    /// Moves each Rigidbody on an active object by its velocity over step seconds.
    /// </summary>
    public static void Simulate ( float step ) {
      foreach ( Rigidbody _body in m_rigidbodies ) {
        if ( _body.gameObject.activeSelf ) {
          _body.transform.position += _body.velocity*step;
        }
      }
    }
  }
}
