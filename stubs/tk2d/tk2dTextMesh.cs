// Stands in for 2D Toolkit's tk2dTextMesh: keeps its text; only the first maxChars characters would show.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
  public string text { get; set; } = "";
  public int maxChars { get; set; } = 16;

  public int NumTotalCharacters()
  {
    return text == null ? 0 : text.Length;
  }
}
