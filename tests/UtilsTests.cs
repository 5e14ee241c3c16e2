/*
 * Checks helper code: RandomizeActiveChildren when sent Awake, the Utils child listings, and the
 * UtilsMath clamp and signed-angle helpers.
 */
using System.Collections.Generic;
using GalraTix;
using UnityEngine;
using Xunit;

namespace GalraTix.Tests {
  public class UtilsTests {
    /// <summary>
    /// SetParent appends to the parent's list, so children enumerate in creation order.
    /// </summary>
    private static GameObject Child ( GameObject parent, string name ) {
      GameObject _child = new GameObject(name);
      _child.transform.SetParent(parent.transform);
      return _child;
    }

    [Fact]
    public void RandomizeActiveChildrenLeavesOnlyPicksActive () {
      GameObject _parent = new GameObject("parent");
      for ( int i=0; i<5; ++i ) {
        Child(_parent, "child" + i);
      }
      _parent.AddComponent<RandomizeActiveChildren>().ActiveChildren = 2;
      _parent.SendMessage("Awake");
      List<GameObject> _children = new List<GameObject>();
      Utils.GetGameObjectChildren(_parent, _children);
      int _active = _children.FindAll(c => c.activeSelf).Count;
      // Either 1 or 2 active children passes.
      Assert.InRange(_active, 1, 2);

      GameObject _lonely = new GameObject("lonely");
      _lonely.AddComponent<RandomizeActiveChildren>().ActiveChildren = 3;
      _lonely.SendMessage("Awake");
      // An object with no children must itself stay active.
      Assert.True(_lonely.activeSelf);
    }

    [Fact]
    public void ChildrenInOrderAndDepthFirstBothAppend () {
      GameObject _root = new GameObject("root");
      GameObject _a = Child(_root, "a");
      Child(_a, "a1");
      Child(_a, "a2");
      Child(_root, "b");
      // Pre-seeded with root to show that both methods append rather than clear the list.
      List<GameObject> _direct = new List<GameObject> { _root };
      Utils.GetGameObjectChildren(_root, _direct);
      Assert.Equal(new[] { "root", "a", "b" }, _direct.ConvertAll(o => o.name));
      List<GameObject> _all = new List<GameObject> { _root };
      Utils.GetGameObjectChildrenRecursively(_root, _all);
      // Depth-first: a's children come before b.
      Assert.Equal(new[] { "root", "a", "a1", "a2", "b" }, _all.ConvertAll(o => o.name));
    }

    [Fact]
    public void MathHelpers () {
      Assert.Equal(0f, UtilsMath.ClampValue(-1f, 0f, 1f));
      Assert.Equal(0.5f, UtilsMath.ClampValue(0.5f, 0f, 1f));
      Assert.Equal(1f, UtilsMath.ClampValue(2f, 0f, 1f));

      Vector3 _up = new Vector3(0f, 1f, 0f);
      Vector3 _fwd = Vector3.forward;
      Vector3 _right = new Vector3(1f, 0f, 0f);
      Vector3 _left = new Vector3(-1f, 0f, 0f);
      Assert.Equal(1f, UtilsMath.AngleDir(_fwd, _right, _up));
      Assert.Equal(-1f, UtilsMath.AngleDir(_fwd, _left, _up));
      // A parallel direction (_fwd * 2) gives 1, not 0.
      Assert.Equal(1f, UtilsMath.AngleDir(_fwd, _fwd * 2f, _up));
      Assert.Equal(-1f, UtilsMath.AngleDir(new Vector2(1f, 0f), new Vector2(0f, -1f)));
      // Signed result: +90 to the right of forward about up, -90 to the left. The Vector2 form
      // gives +90 for the counter-clockwise turn from (1, 0) to (0, 1). Precision 3 means three
      // decimal places.
      Assert.Equal(90f, UtilsMath.AngleDiff(_fwd, _right, _up), 3);
      Assert.Equal(-90f, UtilsMath.AngleDiff(_fwd, _left, _up), 3);
      Assert.Equal(90f, UtilsMath.AngleDiff(new Vector2(1f, 0f), new Vector2(0f, 1f)), 3);
      Assert.Equal(-90f, UtilsMath.AngleDiff(new Vector2(1f, 0f), new Vector2(0f, -1f)), 3);
    }
  }
}
