using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent scene loader: isLoading covers the whole change of scene, and onSceneLoaded is raised
/// once the new scene's objects exist, before isLoading clears.
/// </summary>
public class LoadManager : MonoBehaviour
{
  public delegate void LoadEvent();
  public static event LoadEvent onSceneLoaded;

  public static LoadManager Instance { get; private set; }

  public bool isLoading { get; private set; }

  /// <summary>
  /// The active scene's name; empty before the first load, never null.
  /// </summary>
  public string CurrentScene => SceneManager.GetActiveScene().name;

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

  public void LoadScene(string scene)
  {
    isLoading = true;
    SceneManager.LoadScene(scene);
  }

  public void ReloadScene()
  {
    LoadScene(CurrentScene);
  }

  #endregion

  #region Private methods

  private void SceneLoaded(Scene scene, LoadSceneMode mode)
  {
    onSceneLoaded?.Invoke();
    isLoading = false;
  }

  #endregion
}
