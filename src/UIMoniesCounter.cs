/*
 * Adds up every value raised by MoniesObject.onMonies while enabled and shows the sum with group
 * separators, for example 1234 as "1,234" in an English culture.
 */
using UnityEngine;

public class UIMoniesCounter : MonoBehaviour
{
  public tk2dTextMesh label;

  private int _monies;

  #region Unity methods

  private void OnEnable()
  {
    MoniesObject.onMonies += OnMonies;
  }

  private void OnDisable()
  {
    MoniesObject.onMonies -= OnMonies;
  }

  private void Start()
  {
    label.text = "0";
  }

  #endregion

  #region Private helper methods

  private void OnMonies(int value)
  {
    _monies += value;
    label.text = _monies.ToString("N0");
  }

  #endregion
}
