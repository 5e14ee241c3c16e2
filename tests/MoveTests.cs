using GalraTix;
using UnityEngine;
using Xunit;

namespace GalraTix.Tests {
  /// <summary>
  /// Each test keeps to its own stretch of x, since all colliders share one world.
  /// </summary>
  public class MoveTests {
    private const int GROUND_LAYER = 8;

    private static void Ground ( Vector3 top ) {
      GameObject _ground = new GameObject("ground");
      _ground.layer = GROUND_LAYER;
      // The box is 1 high and centred 0.5 below top, so its upper face sits exactly at top.y.
      _ground.transform.position = top + new Vector3(0f, -0.5f, 0f);
      _ground.AddComponent<BoxCollider>().size = new Vector3(20f, 1f, 20f);
    }

    private static Brain Body ( Vector3 position ) {
      GameObject _body = new GameObject("body");
      _body.transform.position = position;
      _body.AddComponent<BoxCollider>();
      _body.AddComponent<Rigidbody>();
      Brain _brain = _body.AddComponent<Brain>();
      _brain.rayHitGroundLayer = 1 << GROUND_LAYER;
      // Sent here because no host loop exists in tests to send it.
      _body.SendMessage("Awake");
      return _brain;
    }

    private static void Frames ( Brain brain, int count ) {
      for ( int i=0; i<count; ++i ) {
        brain.gameObject.SendMessage("Update");
      }
    }

    [Fact]
    public void GroundedBodyReachesTargetWithinSpeedCap () {
      Ground(Vector3.zero);
      Brain _brain = Body(new Vector3(0f, 0.5f, 0f));
      Rigidbody _body = _brain.GetComponent<Rigidbody>();
      Vector3 _target = new Vector3(5f, 0.5f, 3f);
      _brain.SetGoal(new GoalMoveToPosition(_target, 2f, 10f, 0.1f));
      Time.deltaTime = 0.02f;
      for ( int i=0; i<1000 && _brain.HasGoal(eGoalType.MOVE_TO_POSITION); ++i ) {
        _brain.gameObject.SendMessage("Update");
        Physics.Simulate(Time.deltaTime);
        // The slack of 0.0001 over the cap of 2 allows for float rounding.
        Assert.True(_body.velocity.magnitude <= 2.0001f);
      }
      Assert.False(_brain.HasGoal(eGoalType.MOVE_TO_POSITION));
      Assert.True((_target - _body.transform.position).magnitude < 0.1f);
      Assert.True(_body.velocity.magnitude > 1.9f);
    }

    [Fact]
    public void InsideStoppingDistanceCapFallsWithDistance () {
      // No ground is built at x = 1000, and the other tests' 20-wide boxes lie far away, so the
      // body starts in the air.
      Brain _brain = Body(new Vector3(1000f, 0.5f, 0f));
      Rigidbody _body = _brain.GetComponent<Rigidbody>();
      _body.velocity = new Vector3(10f, 0f, 0f);
      _brain.SetGoal(new GoalMoveToPosition(new Vector3(1001f, 0.5f, 0f), 4f, 1f, 0.1f, 2f, true));
      Time.deltaTime = 0.02f;
      Frames(_brain, 2);
      // Precision 4 compares to four decimal places; the starting speed of 10 must be down to 2
      // after two frames.
      Assert.Equal(2f, _body.velocity.magnitude, 4);
    }

    [Fact]
    public void InAirOnlyAFlyerIsPushedByInAirAcceleration () {
      Brain _brain = Body(new Vector3(2000f, 5f, 0f));
      Rigidbody _body = _brain.GetComponent<Rigidbody>();
      Vector3 _target = new Vector3(2010f, 5f, 0f);
      Time.deltaTime = 0.1f;
      _brain.SetGoal(new GoalMoveToPosition(_target, 10f, 50f));
      Frames(_brain, 2);
      // Without the flyer flag, two frames in the air leave the velocity at exactly zero.
      Assert.Equal(Vector3.zero, _body.velocity);
      _brain.SetGoal(new GoalMoveToPosition(_target, 10f, 50f, 0.1f, 0f, true, 3f));
      Frames(_brain, 2);
      // 0.3 is 3 times the 0.1 deltaTime.
      Assert.Equal(0.3f, _body.velocity.x, 4);
      Assert.Equal(0f, _body.velocity.z, 4);
    }

    [Fact]
    public void IsGroundedWithinHalfHeightPlusTenthOnMaskedLayerAndCached () {
      Ground(new Vector3(100f, 0f, 0f));
      // The ray starts at the body's centre. Half height 0.5 plus 0.1 gives a reach of 0.6 above
      // the ground top at 0, so 0.55 counts as grounded and 0.65 does not.
      Assert.True(Body(new Vector3(100f, 0.55f, 0f)).IsGrounded());
      Assert.False(Body(new Vector3(101f, 0.65f, 0f)).IsGrounded());
      Brain _other = Body(new Vector3(102f, 0.55f, 0f));
      _other.rayHitGroundLayer = 1 << (GROUND_LAYER + 1);
      Assert.False(_other.IsGrounded());
      _other.rayHitGroundLayer = 1 << GROUND_LAYER;
      // Restoring the mask alone still gives false here; only after the position changes does the
      // check report true, which is the caching the test name refers to.
      Assert.False(_other.IsGrounded());
      _other.transform.position = new Vector3(102f, 0.5f, 0f);
      Assert.True(_other.IsGrounded());
    }

    [Fact]
    public void DebugManagerRunsWithABrainAndChangesNothing () {
      Brain _brain = Body(new Vector3(3000f, 0.5f, 0f));
      _brain.gameObject.AddComponent<DebugManager>();
      // SendMessage skips any handler a component lacks, so all four names can be sent safely.
      foreach ( string _handler in new[] { "Awake", "Start", "Update", "FixedUpdate" } ) {
        _brain.gameObject.SendMessage(_handler);
      }
      Assert.Equal(new Vector3(3000f, 0.5f, 0f), _brain.transform.position);
      Assert.Equal(Vector3.zero, _brain.GetComponent<Rigidbody>().velocity);
      Assert.True(_brain.gameObject.activeSelf);
    }
  }
}
