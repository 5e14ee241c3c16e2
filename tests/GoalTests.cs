/*
 * Checks the order in which a Brain calls its goals' lifecycle methods. A logging goal writes each
 * call into a list the test owns, and each test drives frames by sending Update to the brain's
 * object, then compares slices of that log. It covers entering on the next frame, removal of
 * marked goals, SetGoal replacing goals, disabled goals, and sub-goals.
 */
using System.Collections.Generic;
using GalraTix;
using UnityEngine;
using Xunit;

// The stand-in's physics world and Time.deltaTime are static: run the tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalraTix.Tests {
  /// <summary>
  /// A goal that writes each call it gets into a shared log.
  /// </summary>
  class LogGoal : Goal {
    private string m_name;
    private List<string> m_log;

    public LogGoal ( string name, List<string> log ) {
      m_name = name;
      m_log = log;
    }

    /// <summary>
    /// Each override calls the base first so Goal's own handling runs, then logs; OnEnable and
    /// OnDisable only log.
    /// </summary>
    public override void OnEnter ( Brain brain ) { base.OnEnter(brain); m_log.Add(m_name + " enter"); }
    public override void Update () { base.Update(); m_log.Add(m_name + " update"); }
    public override void OnExit () { base.OnExit(); m_log.Add(m_name + " exit"); }
    protected override void OnEnable () { m_log.Add(m_name + " enable"); }
    protected override void OnDisable () { m_log.Add(m_name + " disable"); }
  }

  public class GoalTests {
    private List<string> m_log = new List<string>();
    /// <summary>
    /// xUnit builds a new instance per test, so each test gets a fresh Brain and log; Awake is
    /// never sent to it.
    /// </summary>
    private Brain m_brain = new GameObject("brain").AddComponent<Brain>();

    private void Frame () {
      m_brain.gameObject.SendMessage("Update");
    }

    [Fact]
    public void BrainEntersThenUpdatesThenRemovesMarkedGoal () {
      LogGoal _a = new LogGoal("a", m_log);
      m_brain.SetGoal(_a);
      m_brain.AddGoal(new LogGoal("b", m_log));
      Frame();
      // The first frame only enters both goals; neither is updated in the same frame.
      Assert.Equal(new[] { "a enter", "b enter" }, m_log);
      Frame();
      _a.MarkToRemove();
      Frame();
      // GetRange(2, 4) skips the two enter entries. Frame two updates a and b; on frame three the
      // marked a exits before b updates.
      Assert.Equal(new[] { "a update", "b update", "a exit", "b update" }, m_log.GetRange(2, 4));
      Assert.False(m_brain.HasGoal(_a));
    }

    [Fact]
    public void SetGoalExitsOldGoalsAndDisabledGoalsAreKeptUntilEnabled () {
      LogGoal _old = new LogGoal("old", m_log);
      LogGoal _off = new LogGoal("off", m_log);
      m_brain.AddGoalAndActivate(_old);
      m_brain.SetGoal(_off);
      Assert.Equal(new[] { "old enter", "old exit" }, m_log);
      Assert.False(m_brain.HasGoal(_old));
      // Disabling twice must log "off disable" only once, as the next assert checks.
      _off.Enable(false);
      _off.Enable(false);
      Frame();
      Frame();
      Assert.Equal(new[] { "old enter", "old exit", "off disable" }, m_log);
      Assert.True(m_brain.HasGoal(_off));
      _off.Enable(true);
      _off.Enable(true);
      Frame();
      // Enabling logs "off enable" right away, and the goal is entered on the following frame.
      Assert.Equal(new[] { "off disable", "off enable", "off enter" }, m_log.GetRange(2, 3));
    }

    [Fact]
    public void SubGoalsRunLikeGoalsAndExitWithTheirParent () {
      LogGoal _parent = new LogGoal("p", m_log);
      LogGoal _child = new LogGoal("c", m_log);
      LogGoal _gone = new LogGoal("g", m_log);
      m_brain.AddGoalAndActivate(_parent);
      _parent.AddSubGoalAndActivate(_gone);
      _parent.AddSubGoal(_child);
      _gone.MarkToRemove();
      Frame();
      Frame();
      // g is marked before the first frame, so it exits without ever being updated, and c is
      // entered after that; p updates before its child.
      Assert.Equal(new[] { "p enter", "g enter", "g exit", "c enter", "p update", "c update", "p update" }, m_log);
      Assert.False(_parent.HasSubGoal(_gone));
      m_brain.RemoveGoal(_parent);
      // RemoveGoal exits at once, without a frame: the child first, then the parent.
      Assert.Equal(new[] { "c exit", "p exit" }, m_log.GetRange(7, 2));
      Assert.False(_parent.HasSubGoal(_child));
    }
  }
}
