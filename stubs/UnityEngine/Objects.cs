// A plain stand-in for the Unity engine's objects and components: only what GalraTix calls.
// Components are attached with AddComponent; the host calls their handlers through SendMessage.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
  public class GameObject {
    public string name;
    public int layer;
    public readonly Transform transform;

    private bool m_active = true;
    private List<Component> m_components = new List<Component>();

    public GameObject ( string name ) {
      this.name = name;
      transform = AddComponent<Transform>();
    }

    public bool activeSelf { get { return m_active; } }

    public void SetActive ( bool value ) {
      m_active = value;
    }

    public T AddComponent<T> () where T : Component, new() {
      T _component = new T();
      _component.gameObject = this;
      m_components.Add(_component);
      return _component;
    }

    public T GetComponent<T> () where T : Component {
      foreach ( Component _component in m_components ) {
        if ( _component is T _found ) {
          return _found;
        }
      }
      return null;
    }

    /// <summary>
    /// Runs the named method, public or not, on every MonoBehaviour of this object that has it.
    /// </summary>
    public void SendMessage ( string methodName ) {
      foreach ( Component _component in m_components.ToArray() ) {
        if ( !(_component is MonoBehaviour) ) {
          continue;
        }
        MethodInfo _method = _component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
        if ( _method != null ) {
          _method.Invoke(_component, null);
        }
      }
    }
  }

  public class Component {
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }

    public T GetComponent<T> () where T : Component {
      return gameObject.GetComponent<T>();
    }
  }

  public class MonoBehaviour : Component {
  }

  /// <summary>
  /// Position in the world and place in the hierarchy; enumerates its direct children in order.
  /// </summary>
  public class Transform : Component, IEnumerable {
    public Vector3 position;

    private Transform m_parent;
    private List<Transform> m_children = new List<Transform>();

    public void SetParent ( Transform parent ) {
      if ( m_parent != null ) {
        m_parent.m_children.Remove(this);
      }
      m_parent = parent;
      if ( parent != null ) {
        parent.m_children.Add(this);
      }
    }

    public IEnumerator GetEnumerator () {
      return m_children.GetEnumerator();
    }
  }

  [System.AttributeUsage(System.AttributeTargets.Class)]
  public class AddComponentMenuAttribute : System.Attribute {
    public AddComponentMenuAttribute ( string menuName ) {
    }
  }
}
