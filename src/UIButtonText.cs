/*
 * Offsets the button's text to show its state: 0.0625 at rest, 0.125 while hovered and -0.0625
 * while pressed. The offsets are driven by tk2dUIItem events subscribed on enable, and every
 * change is ignored while a scene is loading.
 */
using UnityEngine;

public class UIButtonText : MonoBehaviour
{
  public Transform text;

  /// <summary>
  /// Set while pressed, so that hovering out of a held button keeps the pressed offset instead of
  /// snapping back to rest.
  /// </summary>
  private bool _down;

  private tk2dUIItem _uiItem;

  #region Unity methods

  private void OnEnable()
  {
    if (!_uiItem)
      _uiItem = GetComponent<tk2dUIItem>();

    _uiItem.OnDown += Down;
    _uiItem.OnUp += Up;
    _uiItem.OnHoverOver += HoverOver;
    _uiItem.OnHoverOut += HoverOut;
  }

  private void OnDisable()
  {
    _uiItem.OnDown -= Down;
    _uiItem.OnUp -= Up;
    _uiItem.OnHoverOver -= HoverOver;
    _uiItem.OnHoverOut -= HoverOut;
  }

  private void Start()
  {
    text.localPosition = new Vector3(text.localPosition.x, 0.0625f);
  }

  #endregion

  #region Private methods

  private void Down()
  {
    if (!LoadManager.Instance || !LoadManager.Instance.isLoading)
    {
      _down = true;
      text.localPosition = new Vector3(text.localPosition.x, -0.0625f);
    }
  }

  private void Up()
  {
    if (!LoadManager.Instance || !LoadManager.Instance.isLoading)
    {
      _down = false;
      text.localPosition = new Vector3(text.localPosition.x, 0.0625f);
    }
  }

  private void HoverOver()
  {
    if (!LoadManager.Instance || !LoadManager.Instance.isLoading)
      text.localPosition = new Vector3(text.localPosition.x, 0.125f);
  }

  private void HoverOut()
  {
    if ((!LoadManager.Instance || !LoadManager.Instance.isLoading) && !_down)
      Up();
  }

  #endregion
}
