using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent pause switch: each toggle sets Time.timeScale and raises onPaused. A pause left on in a
/// scene that was left is cleared when the next scene loads.
/// </summary>
public class TimeManager : MonoBehaviour
{
  public delegate void PauseEvent(bool isPaused, bool showMenu);
  public static event PauseEvent onPaused;

  public static bool isPaused { get; private set; }

  public static TimeManager Instance { get; private set; }

  #region Unity methods

  private void Awake()
  {
    Instance = this;
    DontDestroyOnLoad(gameObject);
  }

  private void OnEnable()
  {
    SceneManager.sceneLoaded += SceneLoaded;
  }

  private void OnDisable()
  {
    SceneManager.sceneLoaded -= SceneLoaded;
  }

  #endregion

  #region Public methods

  public void TogglePaused()
  {
    Toggle(true);
  }

  public void TogglePausedNoMenu()
  {
    Toggle(false);
  }

  #endregion

  #region Private methods

  private void Toggle(bool showMenu)
  {
    isPaused = !isPaused;
    Time.timeScale = isPaused ? 0 : 1;
    onPaused?.Invoke(isPaused, showMenu);
  }

  private void SceneLoaded(Scene scene, LoadSceneMode mode)
  {
    isPaused = false;
    Time.timeScale = 1;
  }

  #endregion
}
