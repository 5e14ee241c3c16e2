/*
 * Pushes the brain's Rigidbody toward a fixed point each frame and removes itself on arrival.
 * Velocity grows by acceleration times delta time along the flat direction, then is capped at a
 * speed that shrinks linearly inside the stopping distance. Without flight, no push is applied
 * while the brain is not grounded.
 */
using UnityEngine;

namespace GalraTix {
  public class GoalMoveToPosition : Goal {

    private Vector3  m_position;
    private float    m_speed;
    private float    m_acceleration;
    private float    m_arriveDist;
    private float    m_stoppingDist;
    private float    m_inAirAcceleration;        //Acceleration applied while not on the ground
    private bool     m_canFly;

    public GoalMoveToPosition ( Vector3 position, float speed, float acceleration, float arriveDist=0.1f, float stoppingDist=0f, bool canFly=false, float inAirAcceleration=1f ) {
      m_position = position;
      m_speed = speed;
      m_acceleration = acceleration;
      m_arriveDist = arriveDist;
      m_stoppingDist = stoppingDist;
      m_canFly = canFly;
      m_inAirAcceleration = inAirAcceleration;
      m_type = eGoalType.MOVE_TO_POSITION;
    }

    public override void OnEnter ( Brain brain ) {
      base.OnEnter(brain);
    }

    public override void Update () {
      base.Update();
      Vector3 _dif = m_position - m_gameObject.transform.position;
      // Height is ignored, so arrival and direction depend only on the horizontal offset.
      _dif.y = 0f;
      float _dist = _dif.magnitude;
      if ( _dist < m_arriveDist ) {
        //We have arrived at our destination
        MarkToRemove();
        return;
      }
      bool _shouldApplyAcceleration = true;    
      bool _isGrounded = m_brain.IsGrounded();
      if ( m_canFly == false ) {
        if ( _isGrounded == false ) {
          _shouldApplyAcceleration = false;
        }
      }
      if ( _shouldApplyAcceleration ) {
        float _speed = m_speed;
        // In-air acceleration only matters when flying is allowed, because otherwise an ungrounded
        // goal skips this block.
        float _acceleration = !_isGrounded? m_inAirAcceleration : m_acceleration;
        if ( _dist < m_stoppingDist ) {
          //Start slowing down
          float _scale = _dist/m_stoppingDist;
          _speed *= _scale;
        }
        Vector3 _n = _dif.normalized;
        m_gameObject.GetComponent<Rigidbody>().velocity += _n*_acceleration*Time.deltaTime;
        Vector3 _velocity = m_gameObject.GetComponent<Rigidbody>().velocity;
        // The cap tests the full velocity, vertical component included, and rescales every axis.
        if ( _velocity.sqrMagnitude > _speed*_speed ) {
          m_gameObject.GetComponent<Rigidbody>().velocity = m_gameObject.GetComponent<Rigidbody>().velocity.normalized*_speed;
        }
      }
    }

    public override void OnExit () {
      base.OnExit();
    }

  }

}
