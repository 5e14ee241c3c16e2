using UnityEngine;

namespace GalraTix {
  public class UtilsMath {

    public UtilsMath() {

    }


    /// <summary>
    /// Assumes min &lt;= max; otherwise values below min return min.
    /// </summary>
    public static float ClampValue ( float val, float min, float max ) {
      if ( val < min ) {
        return min;
      }else if ( val > max ) {
        return max;
      }
      return val;
    }
    
    /// <summary>
    /// The 2D vectors are lifted onto the XY plane and Z is used as up.
    /// </summary>
    public static float AngleDir ( Vector2 fwd, Vector2 targetDir ) {
      Vector3 _fwd = new Vector3(fwd.x, fwd.y, 0);
      Vector3 _targetDir = new Vector3(targetDir.x, targetDir.y, 0);
      
      return AngleDir(_fwd, _targetDir, Vector3.forward);
    }
    
    /// <summary>
    /// A number between -1 .. to 1 where a value less than zero means fwd is to the left of targetDir and 
    /// a value greater than zero means fwd is to the right of targetDir
    /// </summary>
    public static float AngleDir ( Vector3 fwd, Vector3 targetDir, Vector3 up ) {
      Vector3 perp = Vector3.Cross(fwd, targetDir);
      float dir = Vector3.Dot(perp, up);
      
      // Because of >=, the result is 1 when the vectors are parallel, so 0 is never returned.
      if (dir >= 0.0f) {
        return 1.0f;
      }else if ( dir < 0.0f ) {
        return -1.0f;
      }else {
        return 0.0f;
      }
    }

    /// <summary>
    /// Unsigned angle in degrees, 0 to 180, given the side's sign, e.g. 90 to one side gives -90.
    /// </summary>
    public static float AngleDiff ( Vector3 fwd, Vector3 targetDir, Vector3 upDir ) {
      float _diff = Vector3.Angle(fwd, targetDir);
      return _diff*AngleDir(fwd, targetDir, upDir);
    }

    public static float AngleDiff ( Vector2 fwd, Vector2 targetDir ) {
      float _diff = Vector2.Angle(fwd, targetDir);
      return _diff*AngleDir(fwd, targetDir);
    }
    
  }
}
