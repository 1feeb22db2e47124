/*
 * Shows the control prompt for the current control type, refreshing on each SettingsManager
 * control swap and once on enable. On gamepads it shows an icon found by control type and button
 * type. On keyboard it shows an arrow sprite for Up, Down, Left or Right. For any other key name
 * it shows the first binding name of that action in capitals, looked up in UIKeys or PlayerKeys
 * according to keybindType.
 */
using System;
using InControl;
using UnityEngine;

public class GamepadButton : MonoBehaviour
{
  [Header("Gamepad")]
  public ButtonType type;
  public tk2dSprite gamepadSprite;

  [Header("Keyboard")]
  public bool showKey = true;
  public GameObject keyboard;
  public tk2dTextMesh labelKey;
  public tk2dSprite spriteKey;
  public KeybindType keybindType;
  public string keyName = string.Empty;

  private PlayerKeys _playerKeys;
  private UIKeys _uiKeys;

  #region Unity methods

  private void OnEnable()
  {
    SettingsManager.onControlSwap += OnSwap;

    if (SettingsManager.Instance)
      OnSwap(SettingsManager.Instance.ControlType);
  }

  private void OnDisable()
  {
    SettingsManager.onControlSwap -= OnSwap;
  }

  /// <summary>
  /// Only the key set named by keybindType is created, and only when showKey is set. OnSwap reads
  /// it under those same conditions. Awake runs before OnEnable, so the key set exists by the first
  /// OnSwap.
  /// </summary>
  private void Awake()
  {
    if (showKey)
    {
      switch (keybindType)
      {
      case KeybindType.UIKey:
        _uiKeys = UIKeys.Create();
        break;
      case KeybindType.PlayerKey:
        _playerKeys = PlayerKeys.Create();
        break;
      }
    }
  }

  #endregion

  #region Private methods

  private void OnSwap(ControlType controlType)
  {
    if (controlType == ControlType.Keyboard)
    {
      gamepadSprite.gameObject.SetActive(false);
      // An empty keyName keeps the whole keyboard prompt hidden.
      keyboard.SetActive(keyName.Length > 0 && showKey);

      if (showKey)
      {
        if (keyName == "Up" || keyName == "Down" || keyName == "Left" || keyName == "Right")
        {
          labelKey.gameObject.SetActive(false);
          spriteKey.gameObject.SetActive(true);
          spriteKey.SetSprite("key" + keyName);
        }
        else
        {
          labelKey.gameObject.SetActive(true);
          spriteKey.gameObject.SetActive(false);

          if (keyName.Length > 0)
          {
            switch (keybindType)
            {
            case KeybindType.UIKey:
              labelKey.text = _uiKeys.GetPlayerActionByName(keyName).Bindings[0].Name.ToUpper();
              break;
            case KeybindType.PlayerKey:
              labelKey.text = _playerKeys.GetPlayerActionByName(keyName).Bindings[0].Name.ToUpper();
              break;
            }
          }
        }
      }
    }
    else
    {
      keyboard.SetActive(false);
      gamepadSprite.gameObject.SetActive(true);
      gamepadSprite.SetSprite("ControlIcon/" + controlType + "/" + type);
    }
  }

  #endregion
}
