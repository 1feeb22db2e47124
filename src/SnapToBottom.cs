/*
 * Each LateUpdate sets this object's world y to the main camera's bottom edge, lowered by
 * pixelOffset divided by pixelsPerMeter.
 */
using UnityEngine;

public class SnapToBottom : MonoBehaviour
{
  public int pixelsPerMeter = 16;
  public float pixelOffset;
  private Transform _t;

  #region Unity methods

  private void Start()
  {
    _t = transform;
  }

  private void LateUpdate()
  {
    var pos = _t.position;
    pos.y = Camera.main.ScreenToWorldPoint(new Vector3(0, 0)).y - pixelOffset / pixelsPerMeter;
    _t.position = pos;
  }

  #endregion
}
