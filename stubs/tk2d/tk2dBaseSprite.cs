// Stands in for 2D Toolkit's tk2dBaseSprite: a blank sprite, drawn by a Renderer, that keeps the name it was set to.
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class tk2dBaseSprite : MonoBehaviour
{
  public Color color { get; set; } = Color.white;
  public bool FlipX { get; set; }
  public bool FlipY { get; set; }

  /// <summary>
  /// The name last given to SetSprite (null before).
  /// </summary>
  public string SpriteName { get; private set; }

  public bool SetSprite(string spriteName)
  {
    SpriteName = spriteName;
    return true;
  }
}
