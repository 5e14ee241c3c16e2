/*
 * Static helpers that append a GameObject's children to a list the caller supplies, without
 * clearing it first.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GalraTix {
  public class Utils {

    public Utils() {

    }

    /// <summary>
    /// Depth-first: each child is followed by its own descendants before its next sibling.
    /// </summary>
    public static void GetGameObjectChildrenRecursively ( GameObject obj, List<GameObject> children ) {
      foreach ( Transform _child in obj.transform ) {
        children.Add( _child.gameObject );
        GetGameObjectChildrenRecursively(_child.gameObject, children);
      }
    }

    /// <summary>
    /// Adds direct children only, in transform order.
    /// </summary>
    public static void GetGameObjectChildren ( GameObject obj, List<GameObject> children ) {
      foreach ( Transform _child in obj.transform ) {
        children.Add( _child.gameObject );
      }
    }

  }
}
