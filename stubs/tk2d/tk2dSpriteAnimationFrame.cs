// Stands in for 2D Toolkit's tk2dSpriteAnimationFrame: a blank frame that may carry an event.
public class tk2dSpriteAnimationFrame
{
  public string eventInfo = "";
  public bool triggerEvent;
}
