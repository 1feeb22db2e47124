/*
 * Advances the sibling animator by unscaled time while GameManager reports the game as paused.
 */
using UnityEngine;

public class PlayWhenPaused : MonoBehaviour
{
    tk2dSpriteAnimator _animator;

    void Start()
    {
        _animator = GetComponent<tk2dSpriteAnimator>();
    }


    void Update()
    {
        if (GameManager.isPaused)
        {
            _animator.UpdateAnimation(Time.unscaledDeltaTime);
        }
    }
}
