/*
 * Tests the shop by entering it from the zone map with ToMap, buying with seeded monies, checking
 * the restocked slots and checking the map's new-items flag against the time of the last shop
 * visit.
 */
using System;
using System.Collections.Generic;
using Xunit;

/// <summary>
/// The shop: trinkets, tea bags, the restock and the way back to the map.
/// </summary>
public class ShopTests
{
  static string User => SteamManager.Username;

  [Fact]
  public void ShopSellsWhatThePlayerCanPayForAndRestocksTheSlots()
  {
    using var p = MapTests.ToMap(4, ("monies", 300));
    p.Do("UpArrow", "Return", "wait 1");
    Assert.Equal("Shop", p.Scene);
    Assert.Contains("Item1: 100", p.Screen);
    Assert.Contains("Item1: [TrinketFlag]", p.Screen);
    // The trinket costs 100 of the 300 monies, which leaves 200 for the 5 tea bags, so the player
    // ends with 0.
    p.Do("Return", "RightArrow", "RightArrow", "RightArrow", "Return");
    Assert.Equal(new List<int> { 0 }, SD.LoadList("trinketIndex", User, new List<int>()));
    Assert.Contains("Amount: 5", p.Screen);
    Assert.Contains("Cost: 200", p.Screen);
    p.Do("Return", "LeftArrow", "Return", "wait 1");
    Assert.Equal(5, UserManager.Teabags());
    Assert.Equal(0, SD.Load("monies", User, -1));
    Assert.Contains("Item1: -", p.Screen);
    Assert.Contains("Item3: 200", p.Screen);
    Assert.Contains("TotalTeaBags: 5", p.Screen);
    p.Do("RightArrow", "RightArrow", "Return", "wait 1");
    Assert.Equal("MapZone1", p.Scene);
    p.Do("UpArrow", "Return", "wait 1");
    // After leaving and coming back, the sold slot is filled again, now priced 150.
    Assert.Contains("Item1: 150", p.Screen);
  }

  [Theory]
  [InlineData(29, false)]
  [InlineData(31, true)]
  public void MapShowsNewShopItemsOnceTheRestockTimeHasPassed(int minutes, bool fresh)
  {
    // The last visit is set 29 or 31 minutes back; only the 31-minute case shows new items.
    using var p = MapTests.ToMap(4, ("shopVisit", DateTime.Now.AddMinutes(-minutes).Ticks));
    Assert.Equal(fresh, p.Screen.Contains("NewShopItems: NEW"));
  }
}
