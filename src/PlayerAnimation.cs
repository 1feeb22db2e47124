/*
 * Plays the baker character's clips named by baker type plus Idle, Attack or Dead. The type comes
 * from the current user's save, or from debugType when enableDebug is set. A skull hit plays
 * Attack, running out of bread plays Dead with the sweat bubble, and any completed clip hides the
 * bubble and returns to Idle.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{
    public tk2dSpriteAnimator character;
    public tk2dSpriteAnimator sweatBubble;

    [Header("Testing")]
    public bool enableDebug;
    public BakerType debugType;

    BakerType _type;

    void OnEnable()
    {
        SkullCommon.onHit += OnHit;
        GameManager.onNoBread += OnNoBread;
    }

    void OnDisable()
    {
        SkullCommon.onHit -= OnHit;
        GameManager.onNoBread -= OnNoBread;
    }

    void Start()
    {
        character.AnimationCompleted += OnComplete;
        // Defaults to type 0 when nothing is saved for this user.
        _type = (BakerType)SD.Load<int>("bakerType", SteamManager.Username, 0);
        if (enableDebug)
        {
            _type = debugType;
        }
        sweatBubble.gameObject.SetActive(false);
        character.Play($"{_type}Idle");
    }

    /// <summary>
    /// Fires for any clip that completes, so Attack and Dead both fall back to Idle.
    /// </summary>
    void OnComplete(tk2dSpriteAnimator s, tk2dSpriteAnimationClip c)
    {
        sweatBubble.gameObject.SetActive(false);
        character.Play($"{_type}Idle");
    }

    void OnHit()
    {
        character.PlayFromFrame($"{_type}Attack", 0);
    }

    void OnNoBread(int amount)
    {
        sweatBubble.gameObject.SetActive(true);
        sweatBubble.PlayFromFrame(0);
        character.PlayFromFrame($"{_type}Dead", 0);
    }
}
