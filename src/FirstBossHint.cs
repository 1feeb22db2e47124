/*
 * Shows a hint window once on map Z1M10 while the per-user "firstBossHint" flag is unsaved. Hint
 * waits for the game to start, then two seconds, then for any pause to end; it then opens the
 * window, registers it and pauses. Cancel or Hide closes the window, and so does an unpause from
 * elsewhere. Both paths save the flag, so Start skips the hint afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using InControl;
using UnityEngine;

public class FirstBossHint : MonoBehaviour
{
  public GameObject window;

  private UIKeys _keys;

  #region Unity methods

  private void OnEnable()
  {
    TimeManager.onPaused += OnPaused;
  }

  private void OnDisable()
  {
    TimeManager.onPaused -= OnPaused;
  }

  private void Awake()
  {
    window.SetActive(false);
  }

  private void Start()
  {
    _keys = UIKeys.Create();

    if (MapManager.Instance.CurrentMap.MapID == "Z1M10" && !SD.Load<bool>("firstBossHint", SteamManager.Username))
      StartCoroutine(Hint());
  }

  private void Update()
  {
    if (window.activeSelf && TimeManager.isPaused && _keys.Cancel.WasPressed)
      Hide();
  }

  #endregion

  #region Private methods

  private IEnumerator Hint()
  {
    while (!GameManager.isStarted)
      yield return new WaitForEndOfFrame();

    yield return new WaitForSeconds(2);

    while (TimeManager.isPaused)
      yield return new WaitForEndOfFrame();

    window.SetActive(true);
    WindowManager.Instance.AddWindow();
    TimeManager.Instance.TogglePausedNoMenu();
  }

  #endregion

  #region Public methods

  public void Hide()
  {
    WindowManager.Instance.RemoveWindow();
    // The window is deactivated before unpausing, so if the unpause reaches OnPaused, that
    // listener finds the window closed and does not remove it again.
    window.SetActive(false);
    TimeManager.Instance.TogglePausedNoMenu();

    SD.Save<bool>("firstBossHint", true, SteamManager.Username);
  }

  #endregion

  #region Event listeners

  private void OnPaused(bool isPaused, bool showMenu)
  {
    if (!isPaused && window.activeSelf)
    {
      WindowManager.Instance.RemoveWindow();
      window.SetActive(false);
      SD.Save<bool>("firstBossHint", true, SteamManager.Username);
    }
  }

  #endregion
}
