// Stands in for 2D Toolkit's tk2dUIProgressBar.
using UnityEngine;

public class tk2dUIProgressBar : MonoBehaviour
{
  public float Value { get; set; }
}
