/*
 * Shows the latest amount raised by GameManager.onBreadUpdated; until the first event the label
 * keeps its existing text.
 */
using UnityEngine;

public class UIBreadCounter : MonoBehaviour
{
  public tk2dTextMesh label;

  #region Unity methods

  private void OnEnable()
  {
    GameManager.onBreadUpdated += OnBreadUpdated;
  }

  private void OnDisable()
  {
    GameManager.onBreadUpdated -= OnBreadUpdated;
  }

  #endregion

  #region Private helper methods

  private void OnBreadUpdated(int amount)
  {
    label.text = amount.ToString();
  }

  #endregion
}
