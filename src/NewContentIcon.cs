/*
 * Shows this "new" badge only if the per-user flag "new" plus contentID is true, read at the end
 * of the first frame. Hide saves the flag as false and hides the badge.
 */
using System.Collections;
using UnityEngine;

public class NewContentIcon : MonoBehaviour
{
  public string contentID = string.Empty;

  #region Unity methods

  private IEnumerator Start()
  {
    yield return new WaitForEndOfFrame();

    gameObject.SetActive(SD.Load<bool>("new" + contentID, SteamManager.Username));
  }

  #endregion

  #region Public methods

  public void Hide()
  {
    SD.Save<bool>("new" + contentID, false, SteamManager.Username);
    gameObject.SetActive(false);
  }

  #endregion
}
