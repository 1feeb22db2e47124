/*
 * Each button is one theater menu entry. Set shows the item name in capitals if the user has its
 * tag flag saved, otherwise "???". Clicked saves the theaterMode setting and loads the item's
 * scene only for watched items.
 */
using System;
using UnityEngine;

public class TheaterButton : MonoBehaviour
{
  public tk2dTextMesh label;

  private string _scene = string.Empty;
  private bool _watched;

  #region Public methods

  public void Set(TheaterItem item)
  {
    _watched = SD.Load<bool>(item.Tag, SteamManager.Username);

    label.text = _watched ? item.Name.ToUpper() : "???";

    _scene = item.Scene;
  }

  public void Clicked()
  {
    if (_watched)
    {
      SD.SaveSetting<bool>("theaterMode", true);
      LoadManager.Instance.LoadScene(_scene);
    }
  }

  #endregion
}

[Serializable]
public class TheaterItem
{
  public string Name;
  public string Scene;
  public string Tag;
}
