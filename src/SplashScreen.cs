/*
 * Waits for loading to finish, then plays the logo animation and the jingle once. After the clip's
 * length it calls Done, which waits half a second and loads the cutscene if the saved
 * firstTimeSetup setting is true, or the ControlSetup scene otherwise. Cancel or a left click
 * skips ahead.
 */
using System.Collections;
using System.Collections.Generic;
using InControl;
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
  public AudioSource jingle;
  public tk2dSpriteAnimator logo;
  public LoadCutscene cutscene;
  public tk2dSprite robit;

  private UIKeys _keys;

  private bool _done;

  #region Unity methods

  private IEnumerator Start()
  {
    _keys = UIKeys.Create();

    while (LoadManager.Instance.isLoading)
      yield return new WaitForEndOfFrame();

    logo.Play();
    jingle.loop = false;
    jingle.Play();

    yield return new WaitForSeconds(jingle.clip.length);

    StartCoroutine(Done());
  }

  private void Update()
  {
    if (!_done && !LoadManager.Instance.isLoading)
    {
      if (_keys.Cancel.WasPressed || Input.GetMouseButtonDown(0))
        Skip();
    }
  }

  #endregion

  #region Private methods

  private void Skip()
  {
    if (!_done)
    {
      logo.Pause();
      jingle.Stop();
      AudioManager.PlaySFX("Error1");
      robit.SetSprite("loading-tordavio-robot2");
      // Stopping coroutines ends Start's jingle wait, so it cannot call Done as well; Done's _done
      // check guards the same case.
      StopAllCoroutines();
      StartCoroutine(Done());
    }
  }

  private IEnumerator Done()
  {
    if (!_done)
    {
      _done = true;

      yield return new WaitForSeconds(0.5f);

      if (SD.LoadSetting<bool>("firstTimeSetup", false))
        cutscene.Load();
      else
        LoadManager.Instance.LoadScene("ControlSetup");
    }
  }

  #endregion
}
