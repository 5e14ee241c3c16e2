/*
 * Hides every direct child on Awake, then turns on ActiveChildren random picks. Picks are with
 * replacement, so the same child can be chosen twice and fewer distinct children may end up
 * active.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GalraTix {
  [AddComponentMenu("GalraTix/Utils/RandomizeActiveChildren")]
  public class RandomizeActiveChildren : MonoBehaviour {

    public int ActiveChildren = 1;

    // Use this for initialization
    void Awake () {
      List<GameObject> _children = new List<GameObject>();
      Utils.GetGameObjectChildren(gameObject, _children);
      
      for ( int i=0; i<_children.Count; ++i ) {
        _children[i].SetActive(false);
      }
      
      if ( _children.Count == 0 ) {
        return;
      }

      for ( int i=0; i<ActiveChildren; ++i ) {
        _children[Random.Range(0, _children.Count)].SetActive(true);
      }
    }
    
  }

}
