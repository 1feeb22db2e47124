// Stands in for 2D Toolkit's tk2dClippedSprite.
using UnityEngine;

public class tk2dClippedSprite : tk2dBaseSprite
{
  public Rect ClipRect { get; set; }
}
