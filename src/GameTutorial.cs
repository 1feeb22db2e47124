/*
 * Runs four tutorial panels, t1 to t4, on the map with ID 0 unless the per-user "tutorial1" flag
 * is saved. Next waits for loading, advances _phase, shows that phase's panel, registers a window
 * and pauses. Cancel or NextButton unpauses, and the onPaused listener then starts the next phase.
 * Once all phases are done, that unpause hides every panel instead. The flag is saved when t4
 * appears.
 */
using System.Collections;
using System.Collections.Generic;
using InControl;
using UnityEngine;

public class GameTutorial : MonoBehaviour
{
  public GameObject t1;
  public GameObject t2;
  public GameObject t3;
  public GameObject t4;

  public float delay = 0.75f;

  private UIKeys _keys;

  private int _phase;
  private int _totalPhases = 4;

  /// <summary>
  /// Keeps a second Next from starting while one is still waiting; a second run would advance
  /// _phase again and skip a panel.
  /// </summary>
  private bool _ready = true;

  /// <summary>
  /// Holds true while phases remain. With four phases, values 0 to 3 count as active; after t4 is
  /// shown _phase is 4, so Update relies on t4.activeSelf to let Cancel close that last panel.
  /// </summary>
  private bool isActive
  {
    get { return _phase < _totalPhases; }
  }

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

    _phase = MapManager.Instance.CurrentMap.ID == 0 ? 0 : _totalPhases;

    t1.SetActive(false);
    t2.SetActive(false);
    t3.SetActive(false);
    t4.SetActive(false);

    if (SD.Load<bool>("tutorial1", SteamManager.Username))
      _phase = _totalPhases;

    if (isActive)
      StartCoroutine(Next());
  }

  private void Update()
  {
    if (isActive || t4.activeSelf)
    {
      if (TimeManager.isPaused)
      {
        if (_keys.Cancel.WasPressed)
          NextButton();
      }
    }
  }

  #endregion

  #region Public methods

  public void NextButton()
  {
    if (TimeManager.isPaused)
    {
      WindowManager.Instance.RemoveWindow();
      TimeManager.Instance.TogglePausedNoMenu();
    }
  }

  #endregion

  #region Event listeners

  private void OnPaused(bool paused, bool showMenu)
  {
    if (!paused)
    {
      if (isActive)
        StartCoroutine(Next());
      else
      {
        t1.SetActive(false);
        t2.SetActive(false);
        t3.SetActive(false);
        t4.SetActive(false);
      }
    }
  }

  #endregion

  #region Private helper methods

  private IEnumerator Next()
  {
    if (_ready)
    {
      _ready = false;

      while (LoadManager.Instance && LoadManager.Instance.isLoading)
        yield return new WaitForEndOfFrame();

      t1.SetActive(false);
      t2.SetActive(false);
      t3.SetActive(false);
      t4.SetActive(false);

      ++_phase;

      if (TimeManager.isPaused)
        TimeManager.Instance.TogglePausedNoMenu();

      // The first panel appears without delay; each later panel waits delay seconds after the
      // previous one closes.
      if (_phase > 1)
        yield return new WaitForSeconds(delay);

      switch (_phase)
      {
      case 1:
        t1.SetActive(true);
        break;
      case 2:
        t2.SetActive(true);
        break;
      case 3:
        t3.SetActive(true);
        break;
      case 4:
        while (!GameManager.isStarted)
          yield return new WaitForEndOfFrame();

        yield return new WaitForSeconds(delay);

        t4.SetActive(true);
        SD.Save<bool>("tutorial1", true, SteamManager.Username);
        break;
      }

      _ready = true;

      WindowManager.Instance.AddWindow();
      TimeManager.Instance.TogglePausedNoMenu();
    }
  }

  #endregion
}
