/*
 * While this navigator is selected, no window is open and the UI level matches (or there is no
 * UIManager), pressing Down, Cancel or AccessTopMenu ends the wagon's menu navigation and
 * deselects the navigator.
 */
using InControl;
using UnityEngine;

public class MapMenuNavigation : MonoBehaviour
{
  public MapWagon wagon;
  public int level;

  private UIKeys _keys;
  private UINavigator _nav;

  #region Unity methods

  private void Start()
  {
    _keys = UIKeys.Create();
    _nav = GetComponent<UINavigator>();
  }

  private void Update()
  {
    if (_nav.isSelected && WindowManager.Instance.Windows == 0)
    {
      if (!UIManager.Instance || level == UIManager.Instance.Level)
      {
        if (_keys.NavDown.WasPressed || _keys.Cancel.WasPressed || _keys.AccessTopMenu.WasPressed)
        {
          wagon.EndMenuNavigation();
          _nav.Deselect(true);
        }
      }
    }
  }

  #endregion
}
