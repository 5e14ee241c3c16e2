// Does the Unity engine's part on the stand-in: builds the objects, calls Awake once, then runs
// frames until the Brain's move goal is done, and prints what happens.
// Usage: dotnet run --project example -- [X] [Z] [CHILDREN] [ACTIVE]
using System.Collections.Generic;
using GalraTix;
using UnityEngine;

namespace GalraTix.Example {
  public static class Program {
    private const int GROUND_LAYER = 8;
    private const int MAX_FRAMES = 3000;

    /// <summary>
    /// Parses with the invariant culture, so "6.5" reads the same on any locale; a missing argument
    /// gives the fallback. Counts go through here too and are truncated by the int cast, so "2.9"
    /// becomes 2.
    /// </summary>
    private static float Arg ( string[] args, int index, float fallback ) {
      return args.Length > index ? float.Parse(args[index], System.Globalization.CultureInfo.InvariantCulture) : fallback;
    }

    public static void Main ( string[] args ) {
      // The y of 0.5 matches the body's starting centre: the ground's box is 1 high and centred at
      // -0.5, so its top is at 0, and the body's unit box centred at 0.5 rests on it.
      Vector3 _target = new Vector3(Arg(args, 0, 6f), 0.5f, Arg(args, 1, -4f));
      int _childCount = (int)Arg(args, 2, 5f);
      int _activeCount = (int)Arg(args, 3, 2f);

      GameObject _ground = new GameObject("ground");
      _ground.layer = GROUND_LAYER;
      _ground.transform.position = new Vector3(0f, -0.5f, 0f);
      // Made 1000 wide so the downward ray still meets the ground wherever the body ends up within
      // 500 of the origin.
      _ground.AddComponent<BoxCollider>().size = new Vector3(1000f, 1f, 1000f);

      GameObject _body = new GameObject("body");
      _body.transform.position = new Vector3(0f, 0.5f, 0f);
      _body.AddComponent<BoxCollider>();
      _body.AddComponent<Rigidbody>();
      Brain _brain = _body.AddComponent<Brain>();
      // One bit per layer: 1 << 8 = 256 picks only the ground's layer, so the body's own collider
      // on layer 0 is never hit.
      _brain.rayHitGroundLayer = 1 << GROUND_LAYER;
      _body.AddComponent<DebugManager>();

      GameObject _parent = new GameObject("parent");
      for ( int i=0; i<_childCount; ++i ) {
        new GameObject("child" + i).transform.SetParent(_parent.transform);
      }
      // Set before Awake is sent below, so the component already has its count when it runs.
      _parent.AddComponent<RandomizeActiveChildren>().ActiveChildren = _activeCount;

      // Only these three get messages; the children hold no MonoBehaviour, so SendMessage would
      // find nothing on them.
      GameObject[] _objects = { _ground, _body, _parent };
      foreach ( GameObject _obj in _objects ) {
        _obj.SendMessage("Awake");
      }
      List<GameObject> _children = new List<GameObject>();
      Utils.GetGameObjectChildren(_parent, _children);
      List<string> _active = _children.FindAll(c => c.activeSelf).ConvertAll(c => c.name);
      System.Console.WriteLine("active children: " + (_active.Count > 0 ? string.Join(", ", _active) : "none"));

      const float ARRIVE_DIST = 0.1f;
      _brain.SetGoal(new GoalMoveToPosition(_target, 3f, 6f, ARRIVE_DIST, 1.5f));
      System.Console.WriteLine("moving from " + _body.transform.position + " to " + _target);
      Time.deltaTime = 0.02f;
      int _frame = 0;
      // Declared before the loop so the count survives for the final report; the cap of 3000
      // frames at 0.02 s is 60 simulated seconds.
      for ( ; _frame<MAX_FRAMES && _brain.HasGoal(eGoalType.MOVE_TO_POSITION); ++_frame ) {
        // Every 50 frames is once per simulated second at this deltaTime.
        if ( _frame % 50 == 0 ) {
          System.Console.WriteLine("frame " + _frame + ": position " + _body.transform.position + ", grounded " + _brain.IsGrounded());
        }
        foreach ( GameObject _obj in _objects ) {
          _obj.SendMessage("Update");
        }
        Physics.Simulate(Time.deltaTime);
      }
      if ( _brain.HasGoal(eGoalType.MOVE_TO_POSITION) ) {
        System.Console.WriteLine("did not arrive within " + MAX_FRAMES + " frames; at " + _body.transform.position);
      }else {
        // Height is zeroed so only the flat distance counts: body at (5.95, 0.5, -3.97) and target
        // (6, 0.5, -4) give (0.05, 0, -0.03), about 0.058.
        Vector3 _dif = _target - _body.transform.position;
        _dif.y = 0f;
        System.Console.WriteLine("arrived at frame " + _frame + ": position " + _body.transform.position + ", " + _dif.magnitude.ToString("F3") + " from the target");
      }
    }
  }
}
