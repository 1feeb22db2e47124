/*
 * Shows the health art only while the parent IKillable is alive and below max health, and clips
 * the bar sprite by the fraction of health left.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
  [Header("Art")]
  public GameObject art;
  public tk2dClippedSprite healthBar;

  private IKillable _stats;

  #region Unity methods

  private void Start()
  {
    _stats = GetComponentInParent<IKillable>();
  }

  private void Update()
  {
    art.SetActive(_stats.CurrentHealth < _stats.MaxHealth && _stats.isAlive);

    healthBar.ClipRect = new Rect((float)_stats.CurrentHealth / (float)_stats.MaxHealth - 1, 0, 1, 1);
  }

  #endregion
}
