using UnityEngine;

/// <summary>
/// Debug label of a customer; EnemyManager writes the spawn number into it.
/// </summary>
public class EnemyDebug : MonoBehaviour
{
  public tk2dTextMesh labelIndex;
}
