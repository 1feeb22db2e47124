/*
 * Plays CageSwing each time the skull spawner raises onSpawned, then returns to CageIdle when any
 * clip completes.
 */
using UnityEngine;

public class SkullCageObject : MonoBehaviour
{
    tk2dSpriteAnimator _animator;

    void OnEnable()
    {
        SkullSpawner.onSpawned += OnSpawned;
    }

    void OnDisable()
    {
        SkullSpawner.onSpawned -= OnSpawned;
    }

    void Start()
    {
        _animator = GetComponentInChildren<tk2dSpriteAnimator>();
        _animator.AnimationCompleted += OnComplete;
    }

    void OnSpawned()
    {
        _animator.Play("CageSwing");
    }

    void OnComplete(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        _animator.Play("CageIdle");
    }
}
