/*
 * Watches directional input on the Title scene for a fixed sixteen-step sequence. On a full match
 * it plays a sound and unlocks content for the current user once. It saves every enemy and
 * achievement ID, plus the bakers and palettes that early access allows, as the user's index
 * lists. It also sets each map's bread sold and taken counts to its spawn-order count and adds
 * 99999 monies.
 */
using System;
using System.Collections.Generic;
using InControl;
using UnityEngine;

public class SuperHax : MonoBehaviour
{
  public TextAsset enemyDB;
  public TextAsset achievementDB;
  public TextAsset bakerDB;
  public TextAsset mapDB;
  public TextAsset paletteDB;
  public TextAsset skullDB;

  /// <summary>
  /// _unlockCode holds the expected sequence built in Start. _userCode holds the directions entered
  /// so far and is cleared on enable and on any wrong step.
  /// </summary>
  private List<string> _unlockCode = new List<string>();
  private List<string> _userCode = new List<string>();

  private UIKeys _keys;

  private bool _unlocked;

  #region Unity methods

  private void OnEnable()
  {
    _userCode.Clear();
  }

  private void Start()
  {
    _keys = UIKeys.Create();

    _unlockCode.Add("Up");
    _unlockCode.Add("Up");
    _unlockCode.Add("Down");
    _unlockCode.Add("Down");
    _unlockCode.Add("Left");
    _unlockCode.Add("Right");
    _unlockCode.Add("Left");
    _unlockCode.Add("Right");
    _unlockCode.Add("Up");
    _unlockCode.Add("Up");
    _unlockCode.Add("Left");
    _unlockCode.Add("Left");
    _unlockCode.Add("Right");
    _unlockCode.Add("Right");
    _unlockCode.Add("Down");
    _unlockCode.Add("Down");
  }

  private void Update()
  {
    if (!_unlocked && LoadManager.Instance && LoadManager.Instance.CurrentScene == "Title")
    {
      if (_keys.NavUp.WasPressed)
      {
        _userCode.Add("Up");
        CheckCombo();
      }
      if (_keys.NavDown.WasPressed)
      {
        _userCode.Add("Down");
        CheckCombo();
      }
      if (_keys.NavLeft.WasPressed)
      {
        _userCode.Add("Left");
        CheckCombo();
      }
      if (_keys.NavRight.WasPressed)
      {
        _userCode.Add("Right");
        CheckCombo();
      }
    }
  }

  #endregion

  #region Private helper methods

  /// <summary>
  /// Compares the entered steps with the start of the code. For example, Up, Up, Down matches so
  /// far and is kept; a Left as the third step clears everything, including that press. Only a
  /// match of all sixteen steps unlocks.
  /// </summary>
  private void CheckCombo()
  {
    if (!_unlocked)
    {
      var completed = true;

      for (var i = 0; i < _userCode.Count; ++i)
      {
        // Input longer than the code counts as a mismatch.
        if (i >= _unlockCode.Count)
        {
          completed = false;
          break;
        }

        if (!_userCode[i].Equals(_unlockCode[i]))
        {
          completed = false;
          break;
        }
      }

      if (completed && _userCode.Count == _unlockCode.Count)
      {
        AudioManager.PlaySFX("Perfect");
        UnlockEverything();
      }
      else if (!completed)
        _userCode.Clear();
    }
  }

  private void UnlockEverything()
  {
    if (!_unlocked)
    {
      _unlocked = true;

      var edb = EnemyDatabase.Load(enemyDB);
      var adb = AchievementDatabase.Load(achievementDB);
      var bdb = BakerDatabase.Load(bakerDB);
      var mdb = MapDatabase.Load(mapDB);
      var pdb = PaletteDatabase.Load(paletteDB);

      var customerKeys = new List<int>();
      var achievementKeys = new List<int>();
      var bakerKeys = new List<int>();
      var paletteKeys = new List<int>();

      foreach (var e in edb.Enemies)
        customerKeys.Add(e.ID);
      foreach (var a in adb.Achievements)
        achievementKeys.Add(a.ID);
      foreach (var b in bdb.Bakers)
      {
        // Early-access bakers and palettes are added only when the user has early access.
        if (!b.EarlyAccess || EarlyAccessManager.Instance.hasAccess)
          bakerKeys.Add(b.ID);
      }
      foreach (var p in pdb.Palettes)
      {
        if (!p.EarlyAccess || EarlyAccessManager.Instance.hasAccess)
          paletteKeys.Add(p.ID);
      }

      SD.SaveList<int>("customerIndex", customerKeys, SteamManager.Username);
      SD.SaveList<int>("achievementIndex", achievementKeys, SteamManager.Username);
      SD.SaveList<int>("bakerIndex", bakerKeys, SteamManager.Username);
      SD.SaveList<int>("paletteIndex", paletteKeys, SteamManager.Username);

      foreach (var map in mdb.Maps)
      {
        SD.Save<int>(map.MapID + "_BreadSold", map.SpawnOrder.Count, SteamManager.Username);
        SD.Save<int>(map.MapID + "_BreadTaken", map.SpawnOrder.Count, SteamManager.Username);
      }

      UserManager.AddMonies(99999);
    }
  }

  #endregion
}
