/*
 * Checks that saved values come back after booting again on the same save folder, kept apart per
 * user and apart from settings, and that a map's rating and perfect flag follow its saved sold
 * count.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Save data, the data files and the map rules that every job reads.
/// </summary>
public class DataTests
{
  [Fact]
  public void SaveDataIsPerUserSettingsApartAndSurvivesARestart()
  {
    using var p = new Play().Boot();
    SD.Save("monies", 5, "ann");
    SD.Save("monies", 7, "bob");
    SD.SaveSetting("monies", 9);
    SD.Save("list", new List<int> { 1, 2 }, "ann");
    Host.Boot(p.SaveDir);
    Assert.Equal(5, SD.Load("monies", "ann", 0));
    Assert.Equal(7, SD.Load("monies", "bob", 0));
    Assert.Equal(9, SD.LoadSetting("monies", 0));
    Assert.Equal(new List<int> { 1, 2 }, SD.LoadList("list", "ann", new List<int>()));
    Assert.False(SD.Exists("list", "bob"));
  }

  [Fact]
  public void MapRatingAndPerfectComeFromTheSavedCounts()
  {
    using var p = new Play().Boot();
    Map map = MapManager.Instance.Get("Z1M10");
    int total = map.SpawnOrder.Count;
    // One more than two thirds of the spawn count must give rating 2; with total 9 that is 9 * 2 /
    // 3 + 1 = 7 sold.
    SD.Save(map.MapID + "_BreadSold", total * 2 / 3 + 1, SteamManager.Username);
    Assert.Equal(2, map.Rating);
    SD.Save(map.MapID + "_BreadSold", total, SteamManager.Username);
    Assert.False(map.isPerfect);
  }
}
