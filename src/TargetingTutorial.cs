/*
 * Runs on the map with ID 1 while the per-user "tutorial2" flag is unsaved. Tutorial waits until
 * the spawn list holds at least two enemies, the game has started and it is not paused. After two
 * more seconds it shows the window, registers it and pauses. Cancel calls Done to unpause, and the
 * onPaused listener then closes the window and saves the flag.
 */
using System.Collections;
using System.Collections.Generic;
using InControl;
using UnityEngine;

public class TargetingTutorial : MonoBehaviour
{
  public GameObject tut;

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

  private void Start()
  {
    _keys = UIKeys.Create();

    tut.SetActive(false);

    if (MapManager.Instance.CurrentMap.ID == 1 && !SD.Load<bool>("tutorial2", SteamManager.Username))
      StartCoroutine(Tutorial());
  }

  private void Update()
  {
    if (tut.activeSelf && TimeManager.isPaused)
    {
      if (_keys.Cancel.WasPressed)
        Done();
    }
  }

  #endregion

  #region Public methods

  /// <summary>
  /// Only acts while paused so the pause is not undone twice; the unpause closes the window.
  /// </summary>
  public void Done()
  {
    if (TimeManager.isPaused)
    {
      TimeManager.Instance.TogglePausedNoMenu();
      SD.Save<bool>("tutorial2", true, SteamManager.Username);
    }
  }

  #endregion

  #region Event listeners

  private void OnPaused(bool paused, bool showMenu)
  {
    // Also handles an unpause started elsewhere, so the window does not stay open over a running
    // game.
    if (tut.activeSelf && !paused)
    {
      WindowManager.Instance.RemoveWindow();
      tut.SetActive(false);
      SD.Save<bool>("tutorial2", true, SteamManager.Username);
    }
  }

  #endregion

  #region Private helper methods

  private IEnumerator Tutorial()
  {
    while (EnemyManager.Instance.SpawnList.Count < 2 || TimeManager.isPaused || !GameManager.isStarted)
      yield return new WaitForEndOfFrame();

    yield return new WaitForSeconds(2);

    tut.SetActive(true);
    WindowManager.Instance.AddWindow();
    TimeManager.Instance.TogglePausedNoMenu();
  }

  #endregion
}
