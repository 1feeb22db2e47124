/*
 * Reads the saved baker type for the current user and plays that type's idle clip, optionally the
 * title variant. It can remove itself for the Baker type.
 */
using UnityEngine;

public class BakerCharacter : MonoBehaviour
{
  public bool title;

  public bool destroyOnOldMan = true;

  private void Start()
  {
    BakerType type = (BakerType) SD.Load<int>("bakerType", SteamManager.Username, 0);

    if (destroyOnOldMan && type == BakerType.Baker)
    {
      Destroy(gameObject);
    }

    // The enum's name is joined with the suffixes, so title true gives a clip named like
    // "<type>TitleIdle".
    GetComponent<tk2dSpriteAnimator>().Play(type + (title ? "Title" : "") + "Idle");
  }
}
