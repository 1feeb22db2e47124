using UnityEngine;

/// <summary>
/// Plays the clip named after the trinket type; None leaves the default animation.
/// </summary>
public class SkullAnimation : SkullCommon
{
    public tk2dSpriteAnimator animator;
    public TrinketType type;
    // Start is called before the first frame update
    void Start()
    {
        if (type != TrinketType.None)
        {
            animator.Play(type.ToString());
        }
    }
}
