// Stands in for 2D Toolkit's tk2dUIManager: there is no pointer, so nothing is hovered by it.
using UnityEngine;

public class tk2dUIManager : MonoBehaviour
{
  public static tk2dUIManager Instance { get; private set; }

  private void Awake()
  {
    Instance = this;
  }

  public void ClearHover()
  {
  }
}
