/*
 * Links a tk2dUIItem on the same object to hover and click sounds and runs the onClick delegates.
 * Clicks are ignored while a scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
  public bool clickable = true;
  public List<EventDelegate> onClick = new List<EventDelegate>();

  private tk2dUIItem _uiItem;

  #region Unity methods

  private void OnEnable()
  {
    // The item is looked up on first enable and then reused, because the handlers are added on
    // every enable and removed on every disable.
    if (!_uiItem)
      _uiItem = GetComponent<tk2dUIItem>();

    _uiItem.OnHoverOver += OnHover;

    if (clickable)
      _uiItem.OnClick += OnClick;
  }

  private void OnDisable()
  {
    _uiItem.OnHoverOver -= OnHover;

    if (clickable)
      _uiItem.OnClick -= OnClick;
  }

  #endregion

  #region Private helper methods

  private void OnHover()
  {
    if (!LoadManager.Instance || !LoadManager.Instance.isLoading)
      AudioManager.PlaySFX("Hover");
  }

  private void OnClick()
  {
    if (clickable && (!LoadManager.Instance || !LoadManager.Instance.isLoading))
    {
      AudioManager.PlaySFX("Button");

      EventDelegate.Execute(onClick);
    }
  }

  #endregion
}
