/*
 * Tests the start of the game with Play: the first run through control setup and the intro, a
 * later run that skips them, the theater replay, settings, and the secret code with the
 * early-access check. ToTitle gives a booted game at the title screen.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>
/// The start, the story cutscenes, the title menu, the secret code and the early-access check.
/// </summary>
public class StartTests
{
  static string User => SteamManager.Username;

  [Fact]
  public void FirstRunGoesFromSplashThroughControlSetupAndIntroToTitle()
  {
    // A fresh save folder has no settings, so the splash leads to ControlSetup.
    using var p = new Play().Boot();
    p.Do("wait 2");
    Assert.Equal("ControlSetup", p.Scene);
    p.Do("RightArrow");
    Assert.Contains("Type: XBOX", p.Screen);
    p.Do("Return", "wait 1");
    Assert.Equal("Cutscene01", p.Scene);
    // Choosing XBOX saves controlType 1.
    Assert.Equal(1, SD.LoadSetting("controlType", 0));
    p.Do("Return", "wait 1");
    Assert.Equal("Title", p.Scene);
    Assert.Contains("> Start", p.Screen);
    Assert.True(SD.Load("watched_Cutscene01", User, false));
  }

  [Fact]
  public void LaterRunSkipsSetupAndWatchedIntro()
  {
    using var p = new Play().Boot();
    p.Do("wait 2", "Return", "wait 1", "Return", "wait 1");
    // Booting again on the same folder is a later run; the log after the last splash must not show
    // ControlSetup.
    Host.Boot(p.SaveDir);
    p.Do("Escape", "wait 1");
    Assert.Equal("Title", p.Scene);
    Assert.DoesNotContain("[Scene] ControlSetup", p.Log.Substring(p.Log.LastIndexOf("[Scene] Splash")));
  }

  [Fact]
  public void IntroPlayedWithContinueToItsEnd()
  {
    using var p = new Play().Boot();
    p.Do("wait 2", "Return", "wait 1");
    // The intro has three beats, and each one is waited out before its Continue prompt.
    for (int beat = 0; beat < 3; beat++)
    {
      p.Do("wait 30");
      Assert.Contains("> Continue", p.Screen);
      p.Do("Return", "wait 1");
    }
    Assert.Equal("Title", p.Scene);
    Assert.True(SD.Load("watched_Cutscene01", User, false));
  }

  [Fact]
  public void TheaterReplaysWatchedCutsceneAndReturnsToTitle()
  {
    using var p = ToTitle();
    // The third title entry opens the theater, where only the watched first story shows a name.
    p.Do("DownArrow", "DownArrow", "Return", "wait 1");
    Assert.Contains("Story: STORY 1", p.Screen);
    Assert.Contains("Story: ???", p.Screen);
    for (int i = 0; i < 5; i++)
      p.Do("RightArrow");
    Assert.Contains("labelPage: 6/6", p.Screen);
    for (int i = 0; i < 5; i++)
      p.Do("LeftArrow");
    Assert.Contains("labelPage: 1/6", p.Screen);
    // Each page holds three stories.
    Assert.Equal(3, p.Screen.Split("Story: ").Length - 1);
    p.Do("DownArrow", "UpArrow", "Return", "wait 1");
    Assert.Equal("Cutscene01", p.Scene);
    p.Do("Return", "wait 1");
    Assert.Equal("Title", p.Scene);
    // Leaving the replayed cutscene returns to the title and clears theater mode.
    Assert.False(SD.LoadSetting("theaterMode", false));
  }

  [Fact]
  public void SettingsOpenThePaletteListAndCloseWithCancel()
  {
    using var p = ToTitle();
    p.Do("DownArrow", "Return", "wait 1");
    Assert.Contains("> PaletteList", p.Screen);
    p.Do("Return", "wait 1");
    Assert.Contains("Palette1: CLASSIC", p.Screen);
    Assert.Contains("Palette2: ???", p.Screen);
    p.Do("Escape", "wait 1", "Escape", "wait 1");
    Assert.DoesNotContain("PaletteList", p.Screen);
    Assert.Equal(0, UIManager.Instance.Level);
  }

  [Fact]
  public void SecretCodeUnlocksEverything()
  {
    using var p = ToTitle();
    // The log reports the early-access check as 0, so no early-access entries are shown.
    Assert.Contains("[EarlyAccessManager] 0", p.Log);
    Assert.False(EarlyAccessManager.Instance.hasAccess);
    Assert.DoesNotContain("EarlyAccess", p.Screen);
    // Each word of the code is sent as its arrow key, one press at a time.
    foreach (string key in "Up Up Down Down Left Right Left Right Up Up Left Left Right Right Down Down".Split(' '))
      p.Do(key + "Arrow");
    Assert.Equal(3, MapManager.Instance.Get("Z1M1").Rating);
    Assert.True(SD.Load("monies", User, 0) >= 99999);
    List<int> palettes = SD.LoadList("paletteIndex", User, new List<int>());
    // Without early access, the early-access palette stays locked even after the code.
    Assert.DoesNotContain(PaletteManager.Instance.Palettes.Find(x => x.EarlyAccess).ID, palettes);
  }

  static Play ToTitle()
  {
    var p = new Play().Boot();
    p.Do("wait 2", "Return", "wait 1", "Return", "wait 1");
    Assert.Equal("Title", p.Scene);
    return p;
  }
}
