/*
 * Runs an ordered list of Goal objects for its GameObject each frame and answers ground checks for
 * them. A goal is entered on the first frame it is enabled and inactive, then updated on later
 * frames, and exited when it is marked for removal or cleared. Ground checks cast a ray down from
 * the transform and reuse the last answer while the position is unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GalraTix {
  [AddComponentMenu("GalraTix/Ai/Brain")]
  public class Brain : MonoBehaviour {

    
    private List<Goal>   m_goals = new List<Goal>();
    
    /// <summary>
    /// Layer that we hit for the IsGrounded raycast
    /// </summary>
    public LayerMask rayHitGroundLayer;

    /// <summary>
    /// Most recent value for "IsGrounded"
    /// </summary>
    private bool lastIsGrounded;

    /// <summary>
    /// Awake replaces this with the collider's half-height, and IsGrounded adds 0.1 to it as the
    /// ray length.
    /// </summary>
    private float distToGround = 0.1f;
  
      
    /// <summary>
    /// Vector3.zero also means "never checked", so an object standing exactly at the origin casts a
    /// new ray on every call.
    /// </summary>
    private Vector3 lastIsGroundedPosition = Vector3.zero;


    void Awake () {
      distToGround = GetComponent<Collider>().bounds.extents.y;
    }

    // Use this for initialization
    void Start () {
      
    }
  
    // Update is called once per frame
    void Update () {
      // The index steps back after RemoveAt so the goal that shifts into slot i is not skipped.
      for ( int i=0; i<m_goals.Count; ++i ) {
        if ( m_goals[i].m_remove ) {
          m_goals[i].OnExit();
          m_goals.RemoveAt(i);
          --i;
        }else if ( m_goals[i].m_enabled ) {
          // Entering uses up this frame, so the goal's own Update first runs on the next frame;
          // disabled goals are left untouched.
          if ( m_goals[i].m_active == false ) {
            m_goals[i].OnEnter(this);
            m_goals[i].Active(true);
          }else {
            m_goals[i].Update();
          }
        }
      }
    }

    void OnDestroy () {
 
    }

    public void SetGoal ( Goal goal ) {
      ClearGoals();
      AddGoal(goal);
    }

    public void SetGoalAndActivate ( Goal goal ) {
      ClearGoals();
      AddGoalAndActivate(goal);
    }

    public void AddGoal ( Goal goal ) {
      m_goals.Add(goal);
    }

    /// <summary>
    /// The goal is entered at once, so the next Brain Update calls its Update instead of OnEnter.
    /// </summary>
    public void AddGoalAndActivate ( Goal goal ) {
      m_goals.Add(goal);
      goal.OnEnter(this);
      goal.Active(true);
    }

    public void RemoveGoal ( Goal goal ) {
      goal.OnExit();
      m_goals.Remove(goal);
    }

    /// <summary>
    /// Every goal gets OnExit, whether or not it was ever entered.
    /// </summary>
    public void ClearGoals () {
      for ( int i=0; i<m_goals.Count; ++i ) {
        m_goals[i].OnExit();
      }
      m_goals.Clear();
    }

    public bool HasGoal ( Goal goal ) {
      return m_goals.Contains(goal);
    }

    public bool HasGoal ( eGoalType goalType ) {
      bool _hasGoal = false;
      for ( int i=0; i<m_goals.Count; ++i ) {
        if ( m_goals[i].m_type == goalType ) {
          _hasGoal = true;
          break;
        }
      }
      return _hasGoal;
    }

    public bool IsGrounded() {   
		// A fresh raycast happens only when the object has moved since the last check.
		if ((lastIsGroundedPosition == Vector3.zero) || (lastIsGroundedPosition != transform.position)) {
			lastIsGroundedPosition = transform.position; 

			RaycastHit _hit;
			lastIsGrounded = Physics.Raycast(transform.position, Vector3.down, out _hit, (distToGround + 0.1f), rayHitGroundLayer);
		}

      return lastIsGrounded;
	  
    }

  }
}
