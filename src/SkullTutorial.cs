/*
 * Shows the skull hint window once, one second after start, if the user has "babysFirstSkull"
 * saved but not "skullHint". Hint waits for the game to start, two seconds, and any pause to end,
 * then opens the window, registers it and pauses. Cancel or Hide closes the window, and so does an
 * unpause from elsewhere; both save "skullHint".
 */
using System.Collections;
using System.Collections.Generic;
using InControl;
using UnityEngine;

public class SkullTutorial : MonoBehaviour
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

  private IEnumerator Start()
  {
    _keys = UIKeys.Create();

    yield return new WaitForSeconds(1);

    if (!SD.Load<bool>("skullHint", SteamManager.Username) && SD.Load<bool>("babysFirstSkull", SteamManager.Username))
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
    // The window is deactivated before unpausing, so an OnPaused call raised by that unpause does
    // not remove the window a second time.
    window.SetActive(false);
    TimeManager.Instance.TogglePausedNoMenu();

    SD.Save<bool>("skullHint", true, SteamManager.Username);
  }

  #endregion

  #region Event listeners

  private void OnPaused(bool isPaused, bool showMenu)
  {
    if (!isPaused && window.activeSelf)
    {
      WindowManager.Instance.RemoveWindow();
      window.SetActive(false);
      SD.Save<bool>("skullHint", true, SteamManager.Username);
    }
  }

  #endregion
}
