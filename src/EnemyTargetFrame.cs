/*
 * Acts as a target frame for one enemy type. Start picks the sprite named after the type and sizes
 * both borders. Select and Deselect swap which border is shown, and SetStatus draws the sprite at
 * half alpha when inactive and records the state.
 */
using UnityEngine;

public class EnemyTargetFrame : MonoBehaviour
{
  public EnemyType type;
  public tk2dSprite enemySprite;
  public tk2dSlicedSprite borderUnselected;
  public tk2dSlicedSprite borderSelected;

  public bool isActive
  { get; private set; }

  #region Unity methods

  private void Start()
  {
    enemySprite.SetSprite("enemyTarget" + type);

    // The five listed types get larger borders, 20 and 22; every other type gets 16 and 18. In
    // both cases the selected border is 2 larger than the unselected one.
    switch (type)
    {
    case EnemyType.BreadEaterPlant:
    case EnemyType.Dragon:
    case EnemyType.Necromancer:
    case EnemyType.IceMage:
    case EnemyType.BreadDeath:
      borderUnselected.dimensions = new Vector2(20, 20);
      borderSelected.dimensions = new Vector2(22, 22);
      break;
    default:
      borderUnselected.dimensions = new Vector2(16, 16);
      borderSelected.dimensions = new Vector2(18, 18);
      break;
    }
  }

  #endregion

  #region Public methods

  public void Select()
  {
    borderUnselected.gameObject.SetActive(false);
    borderSelected.gameObject.SetActive(true);
  }

  public void Deselect()
  {
    borderUnselected.gameObject.SetActive(true);
    borderSelected.gameObject.SetActive(false);
  }

  public void SetStatus(bool active)
  {
    enemySprite.color = new Color(1, 1, 1, active ? 1 : 0.5f);
    isActive = active;
  }

  #endregion
}
