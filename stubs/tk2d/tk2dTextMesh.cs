// Stands in for 2D Toolkit's tk2dTextMesh, drawn by a Renderer: keeps its text; only the first maxChars characters would show.
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class tk2dTextMesh : MonoBehaviour
{
  public string text { get; set; } = "";
  public int maxChars { get; set; } = 16;

  public int NumTotalCharacters()
  {
    return text == null ? 0 : text.Length;
  }
}
