using UnityEngine;

/// <summary>
/// The title's settings panel. Cancel at its own UI level, or Close from a button, hides it and
/// raises onClosed once.
/// </summary>
public class UISettings : MonoBehaviour
{
  public delegate void SettingsEvent();
  public static event SettingsEvent onClosed;

  public int level = 1;

  private UIKeys _keys;

  // Taken at the end of each frame, so the Cancel that closes a window opened from this panel does
  // not close the panel too.
  private bool _ready;

  #region Unity methods

  private void Awake()
  {
    _keys = UIKeys.Create();
  }

  private void Update()
  {
    if (_ready && _keys.Cancel.WasPressed)
      Close();
  }

  private void LateUpdate()
  {
    _ready = !UIManager.Instance || UIManager.Instance.Level == level;
  }

  #endregion

  #region Public methods

  public void Close()
  {
    gameObject.SetActive(false);
    onClosed?.Invoke();
  }

  #endregion
}
