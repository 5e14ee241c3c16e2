using UnityEngine;

namespace GalraTix {
  /// <summary>
  /// Every Unity event handler here is empty, so adding this component changes no behaviour.
  /// </summary>
  public class DebugManager : MonoBehaviour {
  
    public DebugManager() {

    }
    #region	Unity Events
    void OnEnable() {

    }

    void OnDisable() {

    }

    void OnDestroy() {

    }

    void Awake () {

    }

    // Use this for initialization
    void Start () {

    }
    
    // Update is called once per frame
    void Update () {

    }

    void FixedUpdate () {

    }
    #endregion

  }
}
