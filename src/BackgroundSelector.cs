/*
 * Shows the current map's background sprite on this object's sprite at start.
 */
using UnityEngine;

public class BackgroundSelector : MonoBehaviour
{
  void Start()
  {
    GetComponent<tk2dSprite>().SetSprite(MapManager.Instance.CurrentMap.Background);
  }
}
