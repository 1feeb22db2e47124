/*
 * Shows or hides one bread visual by comparing its ID with the bread count from GameManager.
 */
using UnityEngine;

public class BreadObject : MonoBehaviour
{
  public int breadID;
  
  public GameObject visuals;

  private void OnEnable()
  {
    GameManager.onBreadUpdated += BreadUpdate;
  }

  private void OnDisable()
  {
    GameManager.onBreadUpdated -= BreadUpdate;
  }

  private void BreadUpdate(int amount)
  {
    // With amount 3, objects with IDs up to 3 stay visible and higher IDs are hidden.
    visuals.SetActive(breadID <= amount);
  }
}
