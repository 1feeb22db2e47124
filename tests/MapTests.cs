/*
 * Tests the zone map by driving the game with key commands through Play and checking the scene
 * name, the screen text and the saved values read back with SD. Each test begins at ToMap, which
 * boots the game, passes the title, writes the needed progress and enters the map. Tests then
 * press keys and wait, checking the wagon, unlocks, zone changes, level starts and each top-menu
 * window. ClosePopups clears pop-ups that block the wagon. Every Play is disposed by using, which
 * resets the engine and deletes its save folder.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The zone map: the wagon, the level info, unlocks, zone changes, starting a level and the windows of
/// the top menu.
/// </summary>
public class MapTests
{
  /// <summary>
  /// Every SD load and save in these tests is keyed by this user, so values that ToMap writes and
  /// values the assertions read are for the same player.
  /// </summary>
  static string User => SteamManager.Username;

  [Fact]
  public void WagonMovesAlongPlayableLevelsAndShowsTheirInfo()
  {
    // With rated 5, levels Z1M1 to Z1M5 get their full bread count, so the level shown as MEADOW 5
    // reads 5/5 with a filled third star.
    using var p = ToMap(5, ("selectedMap", 4));
    Assert.Equal("MapZone1", p.Scene);
    Assert.Contains("Level: MEADOW 5", p.Screen);
    Assert.Contains("Sold: 5/5", p.Screen);
    Assert.Contains("Z1M5Star3: [map-starFilled]", p.Screen);
    p.Do("UpArrow", "wait 1");
    Assert.Contains("Level: EGG HUNT", p.Screen);
    // Down returns from the side level to the path, and Right then moves on to the next level.
    p.Do("DownArrow", "wait 1", "RightArrow", "wait 1");
    Assert.Contains("Level: MEADOW 6", p.Screen);
    Assert.Contains("Sold: 0/5", p.Screen);
    Assert.Contains("Z1M6Star1: [map-star]", p.Screen);
    // MEADOW 6 is not rated, so no move-right prompt is shown and the Right press that follows
    // leaves the wagon on it.
    Assert.DoesNotContain("MoveRight", p.Screen);
    p.Do("RightArrow", "wait 1");
    Assert.Contains("Level: MEADOW 6", p.Screen);
  }

  [Fact]
  public void LockedLevelUnlocksOnlyWithEnoughTeaBags()
  {
    // The wagon starts on the locked Z1M7, which needs 2 tea bags, while the player has none.
    using var p = ToMap(6, ("selectedMap", 6));
    Assert.Contains("Unlock: 0/2", p.Screen);
    p.Do("Return");
    Assert.Contains("Message: NOT ENOUGH TEA BAGS", p.Screen);
    Assert.True(MapManager.Instance.Get("Z1M7").isLocked);
    UserManager.AddTeabags(2);
    // Escape dismisses the message so that Return tries the unlock again, now with 2 tea bags.
    p.Do("Escape", "Return");
    Assert.DoesNotContain("Message:", p.Screen);
    Assert.False(MapManager.Instance.Get("Z1M7").isLocked);
    Assert.Contains("Sold: 0/6", p.Screen);
  }

  [Fact]
  public void ZoneEndsAndTheZoneListChangeZone()
  {
    using var p = ToMap(10, ("selectedMap", 9));
    // Pop-ups shown on entering the map are cleared first so that the Right press reaches the
    // wagon.
    ClosePopups(p);
    // Moving right from the last level of zone 1 loads MapZone2, and the longer wait allows for
    // the scene change.
    p.Do("RightArrow", "wait 3");
    Assert.Equal("MapZone2", p.Scene);
    Assert.Contains("Level: VOLCANO 1", p.Screen);
    // The unlock pop-ups of reaching zone 2 hold the wagon until each is closed.
    Assert.Contains("> Close", p.Screen);
    ClosePopups(p);
    p.Do("LeftArrow", "wait 1");
    Assert.Equal("MapZone1", p.Scene);
    Assert.Contains("Level: PLANT LAIR", p.Screen);
    // Up, Right and Return open the zone list, which lists only unlocked zones, so GRAVEYARD is
    // absent.
    p.Do("UpArrow", "RightArrow", "Return");
    Assert.Contains("Zone2: VOLCANO", p.Screen);
    Assert.DoesNotContain("GRAVEYARD", p.Screen);
    p.Do("DownArrow", "Return", "wait 1");
    Assert.Equal("MapZone2", p.Scene);
    // Choosing VOLCANO saves currentZone as 1.
    Assert.Equal(1, SD.Load("currentZone", User, 0));
  }

  [Fact]
  public void StoryCutscenePlayedWithContinueIsNotShownOnTheNextVisit()
  {
    // The extra keys are saved after ToMap's defaults, so this false overrides the watched flag
    // and entering the map plays Cutscene02.
    using var p = ToMap(5, ("watched_Cutscene02", false));
    Assert.Equal("Cutscene02", p.Scene);
    for (int beat = 0; beat < 2; beat++)
    {
      // The Continue prompt appears only after a beat has played, so each beat is waited out
      // before Return.
      p.Do("wait 15");
      Assert.Contains("> Continue", p.Screen);
      p.Do("Return", "wait 1");
    }
    Assert.Equal("MapZone1", p.Scene);
    Assert.True(SD.Load("watched_Cutscene02", User, false));
    // Reloading through MapLoader shows that the saved flag now skips the cutscene.
    LoadManager.Instance.LoadScene("MapLoader");
    p.Do("wait 1");
    Assert.Equal("MapZone1", p.Scene);
  }

  static void ClosePopups(Play p)
  {
    p.Do("wait 3");
    // Close prompts are answered one at a time; the cap of 9 stops the loop if a prompt never goes
    // away.
    for (int i = 0; i < 9 && p.Screen.Contains("> Close"); i++)
      p.Do("Return", "wait 3");
    Assert.DoesNotContain("> Close", p.Screen);
    Assert.DoesNotContain("label", p.Screen);
  }

  [Theory]
  [InlineData(8, "Game")]
  [InlineData(9, "Cutscene03")]
  public void StartingALevelPlaysItsCutsceneFirstElseTheGame(int mapID, string scene)
  {
    // Both levels are rated, so the wagon can start either: map 8 goes straight to Game, while map
    // 9 plays Cutscene03 first.
    using var p = ToMap(9, ("selectedMap", mapID));
    p.Do("Return", "wait 1");
    Assert.Equal(scene, p.Scene);
    Assert.Equal(mapID, SD.Load("selectedMap", User, -1));
  }

  [Fact]
  public void AchievementsWindowShowsProgressAndRewardsByPage()
  {
    // Only the first achievement is earned, and 700 lifetime monies give partial progress on a
    // money achievement.
    using var p = ToMap(1, ("achievementIndex", new List<int> { 0 }), ("lifetimeMonies", 700));
    // The count of Right presses after Up picks the top-menu window: one for achievements, two for
    // customers, three for bakers, four for decorations and five for palettes.
    p.Do("UpArrow", "RightArrow", "Return");
    Assert.Contains("Description: BEAT THE BOSS OF ZONE 1.", p.Screen);
    Assert.Contains("RewardMonies: 500", p.Screen);
    Assert.Contains("Achievement1: [ach0]\n", p.Screen);
    Assert.Contains("NewAchievement1: NEW", p.Screen);
    Assert.Contains("Achievement2: [ach1] faded", p.Screen);
    // Opening the window marks the shown achievement as seen.
    Assert.True(SD.Load("uiSeenAchievement0", User, false));
    // Six Right presses and a Down select the achievement listed on page 3 of 8.
    p.Do("RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "DownArrow");
    Assert.Contains("Page: 3/8", p.Screen);
    Assert.Contains("Description: EARN 1,000 MONIES.", p.Screen);
    Assert.Contains("Progress: 700/1,000", p.Screen);
    Assert.Contains("RewardMonies: 100", p.Screen);
    p.Do("Escape");
    Assert.DoesNotContain("Page:", p.Screen);
    Assert.Contains("> Achievements", p.Screen);
    // Escape closes the window and returns the UI to level 0.
    Assert.Equal(0, UIManager.Instance.Level);
  }

  [Fact]
  public void CustomerIndexShowsDiscoveredAndLockedCustomers()
  {
    using var p = ToMap(1, ("customerIndex", new List<int> { 0 }));
    p.Do("UpArrow", "RightArrow", "RightArrow", "Return");
    Assert.Contains("CustomerName: PEASANT", p.Screen);
    Assert.Contains("CustomerDescription: JUST WANTS BREAD.", p.Screen);
    // The up and down keys are listed one after the other as navigation hints.
    Assert.Contains("Key: [keyUp]\n  Key: [keyDown]", p.Screen);
    p.Do("RightArrow");
    Assert.Contains("CustomerName: ???", p.Screen);
    Assert.DoesNotContain("CustomerDescription", p.Screen);
    p.Do("Escape");
    Assert.DoesNotContain("CustomerName", p.Screen);
  }

  [Fact]
  public void BakerIndexSavesTheChosenUnlockedBaker()
  {
    // Only baker index 1 is unlocked, besides the one chosen at the start.
    using var p = ToMap(1, ("bakerIndex", new List<int> { 1 }));
    p.Do("UpArrow", "RightArrow", "RightArrow", "RightArrow", "Return");
    Assert.Contains("Baker1: CHOSEN", p.Screen);
    Assert.Contains("Baker3: LOCKED", p.Screen);
    // Return on the second baker chooses it, and bakerType 1 is saved for it.
    p.Do("RightArrow", "Return");
    Assert.Contains("Baker2: CHOSEN", p.Screen);
    // Return on the locked third baker leaves bakerType at 1.
    p.Do("RightArrow", "Return");
    Assert.Equal(1, SD.Load("bakerType", User, 0));
    p.Do("Escape");
    Assert.DoesNotContain("Page:", p.Screen);
  }

  [Fact]
  public void PaletteListAppliesAndSavesAnUnlockedPalette()
  {
    // Unlocking palette index 2 reveals SEPIA as the second entry, while the third stays hidden.
    using var p = ToMap(1, ("paletteIndex", new List<int> { 2 }));
    p.Do("UpArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "Return");
    Assert.Contains("Palette2: SEPIA", p.Screen);
    Assert.Contains("Palette3: ???", p.Screen);
    p.Do("DownArrow", "Return", "DownArrow", "Return");
    Assert.Equal(2, SettingsManager.Instance.CurrentPalette);
    // The saved setting is 2, not the default 1.
    Assert.Equal(2, SD.LoadSetting("palette", 1));
    var block = new MaterialPropertyBlock();
    // Every renderer under MapZone1, inactive ones included, must carry palette 2 in its property
    // block.
    Assert.All(GameObject.Find("MapZone1").GetComponentsInChildren<Renderer>(true), r =>
    {
      r.GetPropertyBlock(block);
      Assert.Equal(2, block.GetFloat("_Palette"));
    });
    p.Do("Escape");
    Assert.DoesNotContain("Page:", p.Screen);
  }

  [Fact]
  public void DecorationsPlaceOwnedTrinketsOnTheWagon()
  {
    using var p = ToMap(1, ("trinketIndex", new List<int> { 0, 1, 2, 3 }));
    // Return opens decorations, and the Right press places the first owned trinket in slot 0.
    p.Do("UpArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "Return", "RightArrow");
    Assert.Equal(0, SD.Load("wagonTrinket0", User, -1));
    Assert.Contains("Trinket1: [TrinketFlag]", p.Screen);
    Assert.Contains("Slot1: [TrinketFlag]", p.Screen);
    // These moves place trinket 3 in slot 3, and the placements add the Interior Design
    // achievement to the earned list.
    p.Do("DownArrow", "RightArrow", "RightArrow", "DownArrow", "RightArrow", "RightArrow", "RightArrow",
      "DownArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "Escape");
    Assert.Equal(3, SD.Load("wagonTrinket3", User, -1));
    Assert.Contains(AchievementManager.Instance.Get("Interior Design").ID, SD.LoadList("achievementIndex", User, new List<int>()));
  }

  /// <summary>
  /// Boots, saves the progress (the first rated levels of zone 1 on three stars, the zone's story
  /// cutscenes watched, and the given keys), and goes from the title to the zone map.
  /// </summary>
  public static Play ToMap(int rated, params (string key, object value)[] save)
  {
    var p = new Play().Boot();
    // On a new save folder the two Returns pass control setup and the intro and reach the title,
    // as StartTests shows.
    p.Do("wait 2", "Return", "wait 1", "Return", "wait 1");
    for (int m = 1; m <= rated; m++)
      SD.Save($"Z1M{m}_BreadSold", MapManager.Instance.Get($"Z1M{m}").Spawns.Count, User);
    SD.Save("watched_Cutscene02", true, User);
    SD.Save("watched_Cutscene04", true, User);
    // Given keys are saved after the defaults and can override them; all of it is written before
    // the last Return loads the map that reads it.
    foreach (var (key, value) in save)
      SD.Save(key, value, User);
    p.Do("Return", "wait 1");
    return p;
  }
}
