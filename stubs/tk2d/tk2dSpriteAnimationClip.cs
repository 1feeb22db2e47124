// Stands in for 2D Toolkit's tk2dSpriteAnimationClip: a named placeholder clip of blank frames.
public class tk2dSpriteAnimationClip
{
  public enum WrapMode
  {
    Loop,
    Once
  }

  public string name;
  public float fps = 30f;
  /// <summary>
  /// At least one frame.
  /// </summary>
  public tk2dSpriteAnimationFrame[] frames;
  public WrapMode wrapMode;

  public tk2dSpriteAnimationFrame GetFrame(int frame)
  {
    return frames[frame];
  }
}
