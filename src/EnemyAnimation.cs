using UnityEngine;

/// <summary>
/// Customer animation: the walk clip ("Walk", or "WalkBread" once holding bread) steps one frame
/// per landing; other clips ("Hit", "Speed", "Happy", "SpawnDrone") play once over it and hand back
/// to the walk when they complete.
/// </summary>
public class EnemyAnimation : EnemyCommon
{
  public EnemyType type;

  private tk2dSpriteAnimator _animator;
  private string _clip;
  private int _frame;

  /// <summary>
  /// The same ID EnemyManager gives the stats, so purchases report the database ID.
  /// </summary>
  public int EnemyID => Stats.ID;

  /// <summary>
  /// True from SetBusy(clip, true) until that clip completes.
  /// </summary>
  public bool isBusy { get; private set; }

  protected override void Awake()
  {
    base.Awake();
    _animator = GetComponentInChildren<tk2dSpriteAnimator>();
    _animator.AnimationCompleted += OnCompleted;
  }

  /// <summary>
  /// Plays a clip once; a repeated call while it plays changes nothing.
  /// </summary>
  public void SetBusy(string clip, bool busy)
  {
    if (clip == _clip) return;

    _clip = clip;
    isBusy = busy;
    _animator.Play(clip);
  }

  public void NextFrame()
  {
    _frame++;

    if (!isBusy) Walk();
  }

  /// <summary>
  /// Each customer leaving the counter draws over the ones that left before it.
  /// </summary>
  public void ExitSort()
  {
    int order = EnemyManager.Instance.ExitSort();
    foreach (Renderer r in GetComponentsInChildren<Renderer>())
      r.sortingOrder = order;
  }

  private void Walk()
  {
    _clip = null;
    _animator.Play(Stats.isHoldingBread ? "WalkBread" : "Walk");
    _animator.SetFrame(_frame);
  }

  private void OnCompleted(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
  {
    if (clip.name != _clip) return;

    isBusy = false;
    Walk();
  }
}
