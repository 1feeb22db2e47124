using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent depth of the open windows; a navigator only takes input while its level equals Level.
/// Each scene starts at level 0.
/// </summary>
public class UIManager : MonoBehaviour
{
  public static UIManager Instance { get; private set; }

  public int Level { get; private set; }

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

  public void IncreaseLevel()
  {
    Level++;
  }

  /// <summary>
  /// Floored at 0: a window that starts active and hides itself in Start lowers the level it raised
  /// before the reset of the scene load.
  /// </summary>
  public void DecreaseLevel()
  {
    if (Level > 0)
      Level--;
  }

  #endregion

  #region Private methods

  private void SceneLoaded(Scene scene, LoadSceneMode mode)
  {
    Level = 0;
  }

  #endregion
}
