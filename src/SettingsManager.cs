using UnityEngine;

/// <summary>
/// Persistent holder of the palette and control type, loaded from the settings; each change raises
/// its event and is saved only when asked.
/// </summary>
public class SettingsManager : MonoBehaviour
{
  public delegate void PaletteEvent(int palette);
  public static event PaletteEvent onPaletteSwap;

  public delegate void ControlEvent(ControlType controlType);
  public static event ControlEvent onControlSwap;

  public static SettingsManager Instance { get; private set; }

  public int CurrentPalette { get; private set; }
  public ControlType ControlType { get; private set; }

  #region Unity methods

  private void Awake()
  {
    Instance = this;
    DontDestroyOnLoad(gameObject);

    CurrentPalette = SD.LoadSetting<int>("palette", 1);
    ControlType = (ControlType)SD.LoadSetting<int>("controlType", 0);
  }

  #endregion

  #region Public methods

  /// <summary>
  /// Cutscenes pass no save flag for their own colours, so the player's saved palette stays stored.
  /// </summary>
  public void SetPalette(int index, bool save = false)
  {
    CurrentPalette = index;

    if (save)
      SD.SaveSetting<int>("palette", index);

    onPaletteSwap?.Invoke(index);
  }

  public void SetControlType(ControlType controlType, bool save)
  {
    ControlType = controlType;

    if (save)
      SD.SaveSetting<int>("controlType", (int)controlType);

    onControlSwap?.Invoke(controlType);
  }

  #endregion
}
