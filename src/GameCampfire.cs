/*
 * Runs the campfire's bar and animation. While the bar background is shown, each frame the fill
 * bar is clipped from GameManager's baking percent. On game start the bar is hidden and FireDead
 * plays. When any clip finishes, the fire goes back to FireIdle.
 */
using UnityEngine;

public class GameCampfire : MonoBehaviour
{
  public GameObject barBg;
  public tk2dClippedSprite fireBar;
  private tk2dSpriteAnimator _animator;

  private void OnEnable()
  {
    GameManager.onGameStart += KillFire;
  }

  private void OnDisable()
  {
    GameManager.onGameStart -= KillFire;
  }

  private void Start()
  {
    _animator = GetComponent<tk2dSpriteAnimator>();

    _animator.AnimationCompleted += FireDied;
  }

  private void Update()
  {
    if (barBg.activeSelf)
    {
      // Moves the clip rect left by the baking fraction: with 0.25, the rect starts at -0.25 and
      // only 0 to 0.75 overlaps the sprite.
      fireBar.ClipRect = new Rect(-GameManager.Instance.BakingPercent, 0f, 1f, 1f);
    }
  }

  private void FireDied(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
  {
    // This also runs after FireDead completes.
    _animator.Play("FireIdle");
  }

  private void KillFire()
  {
    barBg.SetActive(false);
    _animator.Play("FireDead");
  }
}
