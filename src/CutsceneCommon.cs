using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Base of the story cutscenes: counts the beats, switches the Skip and Continue buttons, and on
/// leaving saves the watched flag and loads the scene the story goes on to.
/// </summary>
public class CutsceneCommon : MonoBehaviour
{
  public int palette;
  public float slideSpeed = 0.5f;
  public AnimationCurve slideCurve;
  public float nextSlideDelay = 0.5f;

  /// <summary>
  /// The scene after this cutscene: "Game" before a level, "Title" after the intro.
  /// </summary>
  public string nextScene = "MapLoader";

  public UINavigator buttonSkip;
  public UINavigator buttonContinue;

  protected int _scene;
  protected bool _sceneLoaded;

  #region Unity methods

  private void OnEnable()
  {
    LoadManager.onSceneLoaded += OnSceneLoaded;
  }

  private void OnDisable()
  {
    LoadManager.onSceneLoaded -= OnSceneLoaded;
  }

  /// <summary>
  /// Without a load in progress the scene counts as loaded at once. Only Skip is offered until the
  /// first beat ends.
  /// </summary>
  protected virtual void Start()
  {
    if (!LoadManager.Instance || !LoadManager.Instance.isLoading)
      _sceneLoaded = true;

    buttonContinue.gameObject.SetActive(false);
    buttonSkip.Select();
  }

  #endregion

  #region Public methods

  /// <summary>
  /// Moves on one beat and hides Continue again until the subclass shows it at the beat's end.
  /// </summary>
  public virtual void Continue()
  {
    _scene++;
    buttonContinue.gameObject.SetActive(false);
    buttonSkip.Select();
  }

  /// <summary>
  /// Leaves the cutscene: marks it watched, gives back the player's palette, and returns to the
  /// title when it was opened from the theater.
  /// </summary>
  public void Skip()
  {
    SD.Save<bool>("watched_" + SceneManager.GetActiveScene().name, true, SteamManager.Username);

    if (SettingsManager.Instance)
      SettingsManager.Instance.SetPalette(SD.LoadSetting<int>("palette", 1));

    string scene = nextScene;

    if (SD.LoadSetting<bool>("theaterMode", false))
    {
      SD.SaveSetting<bool>("theaterMode", false);
      scene = "Title";
    }

    if (LoadManager.Instance)
      LoadManager.Instance.LoadScene(scene);
    else
      SceneManager.LoadScene(scene);
  }

  #endregion

  #region Private methods

  private void OnSceneLoaded()
  {
    _sceneLoaded = true;
  }

  #endregion
}
