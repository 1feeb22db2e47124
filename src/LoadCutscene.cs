using UnityEngine;

/// <summary>
/// Opens the intro cutscene until the user has watched it, then the title.
/// </summary>
public class LoadCutscene : MonoBehaviour
{
  public void Load()
  {
    bool watched = SD.Load<bool>("watched_Cutscene01", SteamManager.Username, false);

    LoadManager.Instance.LoadScene(watched ? "Title" : "Cutscene01");
  }
}
