// Stands in for 2D Toolkit's tk2dSpriteAnimation: a library of clips (a plain holder here).
public class tk2dSpriteAnimation
{
  public tk2dSpriteAnimationClip[] clips;
}
