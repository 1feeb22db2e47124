/*
 * Shows the bread sprite and an optional progress bar for baking progress received from
 * BreadBaker. It subscribes only while enabled. The sprite changes from unbaked to baked once
 * progress reaches a set threshold.
 */
using UnityEngine;

public class BakerBread : MonoBehaviour
{
  public tk2dUIProgressBar progressBar;
  public string uncooked = "breadUnbakedLarge";
  public string cooked = "breadLarge";
  public float cookedPercentage = 0.75f;

  private tk2dSprite _sprite;

  private void OnEnable()
  {
    BreadBaker.onProgress += OnProgress;
  }

  private void OnDisable()
  {
    BreadBaker.onProgress -= OnProgress;
  }

  private void Awake()
  {
    _sprite = GetComponent<tk2dSprite>();
  }

  private void OnProgress(float breadProgress)
  {
    // The threshold includes the boundary: with cookedPercentage 0.75, progress 0.74 shows
    // uncooked and 0.75 shows cooked.
    _sprite.SetSprite(breadProgress >= cookedPercentage ? cooked : uncooked);
    
    if (progressBar)
    {
      progressBar.Value = breadProgress;
    }
  }
}
