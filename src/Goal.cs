/*
 * Base unit of AI behaviour run by a Brain, exposing enabled, active and remove flags that the
 * owner's loop reads each frame. Subgoals form a nested list driven by the same loop in Update, so
 * a derived goal calls base.Update to advance them. OnEnter must run before Update because it
 * stores the brain and GameObject that derived goals and subgoals use. OnExit exits and drops all
 * subgoals.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GalraTix {
  public enum eGoalType {
    DEFAULT = 0,
    MOVE_TO_POSITION = 1
  }

  public class Goal {

    public bool m_enabled = true;
    public bool m_active;
    
    /// <summary>
    /// Set by MarkToRemove; the owning loop exits and removes the goal on its next pass, so a goal
    /// can ask to be removed from inside its own Update without changing the list being iterated.
    /// </summary>
    public bool m_remove;
  
    public eGoalType m_type;

    protected Brain              m_brain;
    protected GameObject         m_gameObject;

    protected List<Goal>  m_subGoals = new List<Goal>();

  
    public Goal () {
      
    }

    public virtual void OnEnter ( Brain brain ) {
      m_brain = brain;
      m_gameObject = brain.gameObject;
    }

    public virtual void Update () {
      for ( int i=0; i<m_subGoals.Count; ++i ) {
        if ( m_subGoals[i].m_remove ) {
          m_subGoals[i].OnExit();
          m_subGoals.RemoveAt(i);
          --i;
        }else if ( m_subGoals[i].m_enabled ) {
          if ( m_subGoals[i].m_active == false ) {
            m_subGoals[i].OnEnter(m_brain);
            m_subGoals[i].Active(true);
          }else {
            m_subGoals[i].Update();
          }
        }
      }
    }

    public virtual void OnExit () {
      ClearSubGoals();
    }

    /// <summary>
    /// Only sets the flag; unlike Enable, no callback runs.
    /// </summary>
    public void Active ( bool active ) {
      if ( m_active != active ) {
        m_active = active;
      }
    }

    /// <summary>
    /// OnEnable or OnDisable runs only when the value actually changes.
    /// </summary>
    public void Enable ( bool enable ) {
      if ( m_enabled != enable ) {
        m_enabled = enable;
        if ( m_enabled ) {
          this.OnEnable();
        }else {
          this.OnDisable();
        }
      }
    }

    public void MarkToRemove () {
      m_remove = true;
    }

    public void AddSubGoal ( Goal goal ) {
      m_subGoals.Add(goal);
    }

    /// <summary>
    /// Passes m_brain, so it only works after this goal's own OnEnter has stored a brain.
    /// </summary>
    public void AddSubGoalAndActivate ( Goal goal ) {
      m_subGoals.Add(goal);
      goal.OnEnter(m_brain);
      goal.Active(true);
    }

    public void RemoveSubGoal ( Goal goal ) {
      goal.OnExit();
      m_subGoals.Remove(goal);
    }

    public void ClearSubGoals () {
      for ( int i=0; i<m_subGoals.Count; ++i ) {
        m_subGoals[i].OnExit();
      }
      m_subGoals.Clear();
    }

    public bool HasSubGoal ( Goal goal ) {
      return m_subGoals.Contains(goal);
    }

    protected virtual void OnEnable () {

    }

    protected virtual void OnDisable () {

    }

  }


}
