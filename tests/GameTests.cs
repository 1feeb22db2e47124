using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A level: the baking, the customers served with their combos, the results and what they save, the
/// bosses, the bread bot, the tutorials and the new customer cards.
/// </summary>
public class GameTests
{
  static string User => SteamManager.Username;

  /// <summary>
  /// From the title, the level of the given map, as the zone map starts it.
  /// </summary>
  static Play Level(string mapID, System.Action prepare = null)
  {
    var p = new Play().Boot();
    p.Do("wait 2", "Return", "wait 1", "Return", "wait 1");
    prepare?.Invoke();
    SD.Save("selectedMap", MapManager.Instance.Get(mapID).ID, User);
    LoadManager.Instance.LoadScene("Game");
    p.Do("wait 0.1");
    return p;
  }

  /// <summary>
  /// The key of the first arrow of a row not yet pressed (pressed ones show in brackets).
  /// </summary>
  static string Pending(Play p, string row)
  {
    string line = p.Screen.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith(row + ": ") && !l.EndsWith("]"));
    return line == null ? null : line.Substring(row.Length + 2) + "Arrow";
  }

  /// <summary>
  /// Runs the game for a while, closing with Escape whatever window pauses it.
  /// </summary>
  static void Run(Play p, float seconds)
  {
    for (float t = 0; t < seconds; t += 0.1f)
      p.Do(TimeManager.isPaused ? "Escape" : "wait 0.1");
  }

  /// <summary>
  /// Bakes every bread with the combo shown, until the customers are let in.
  /// </summary>
  static void Bake(Play p)
  {
    while (!GameManager.isStarted)
      p.Do(TimeManager.isPaused ? "Escape" : Pending(p, "BakeKey") ?? "wait 0.1");
  }

  /// <summary>
  /// Knocks out each customer once it holds its bread: its type targeted with D, its combo typed.
  /// </summary>
  static void Serve(Play p, System.Func<bool> until = null)
  {
    while (!GameManager.isGameOver && !(until?.Invoke() ?? false))
    {
      IKillable next = EnemyManager.Instance.GetNextWithBread();
      if (TimeManager.isPaused)
        p.Do("Escape");
      else if (next == null || next.isGoingToDie)
        p.Do("wait 0.1");
      else if (!p.Screen.Contains("Target: " + next.Type + "\n"))
        p.Do("D");
      else
        p.Do(Pending(p, "ComboKey") ?? "wait 0.1");
    }
  }

  /// <summary>
  /// The components of type T in the active scene.
  /// </summary>
  static IEnumerable<T> InScene<T>() where T : Component
  {
    return UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(g => g.GetComponentsInChildren<T>());
  }

  /// <summary>
  /// Targets the type with D and types its combo once.
  /// </summary>
  static void Throw(Play p, EnemyType type)
  {
    while (!p.Screen.Contains("Target: " + type + "\n"))
      p.Do("D");
    int keys = p.Screen.Split('\n').Count(l => l.Trim().StartsWith("ComboKey: "));
    for (int i = 0; i < keys; i++)
      p.Do(Pending(p, "ComboKey"));
  }

  static void Lose(Play p)
  {
    while (!GameManager.isGameOver)
      Run(p, 1);
    p.Do("wait 5");
  }

  [Fact]
  public void LevelWonWithEveryCustomerServedSavesRatingAndGrantsAchievement()
  {
    using var p = Level("Z1M5");
    Bake(p);
    Assert.Contains("Bread: 20", p.Screen);
    Serve(p);
    p.Do("wait 6");
    string results = p.Screen;
    // Each of the five pays 10 for its bread and drops 5 when knocked out.
    foreach (string line in new[] { "BreadSold: 5/5", "BreadTaken: 5/5", "Monies: 75", "Coins: 75", "Star3: *", "Medal: PERFECT", "> Continue" })
      Assert.Contains(line, results);
    Map map = MapManager.Instance.Get("Z1M5");
    Assert.Equal(3, map.Rating);
    Assert.True(map.isPerfect);
    Assert.Equal(5, SD.Load("lifetimeBreadSold", User, 0));
    Assert.Equal(5, SD.Load("lifetimeEnemyKOs", User, 0));
    Assert.Equal(75, SD.Load("lifetimeMonies", User, 0));
    Assert.Contains(15, SD.LoadList("achievementIndex", User, new List<int>()));
    Assert.Contains("[Steam] Achievement set", p.Log);
    Assert.Contains(2, SD.LoadList("paletteIndex", User, new List<int>()));
    for (int i = 0; i < 4 && p.Scene != "MapZone1"; i++)
      p.Do("Return", "wait 2");
    Assert.Contains("Sold: 5/5", p.Screen);
    Assert.Contains("First Steps", p.Screen);
  }

  [Fact]
  public void ReturningSkullChainsTheComboTypedWhileItFlies()
  {
    using var p = Level("Z1M5");
    Bake(p);
    while (EnemyManager.Instance.SpawnList.Count < 2)
      Run(p, 0.1f);
    List<IKillable> customers = EnemyManager.Instance.SpawnList.Take(2).Select(g => g.GetComponent<IKillable>()).ToList();
    var skulls = new HashSet<SkullLogic>();
    foreach (IKillable customer in customers)
    {
      Throw(p, customer.Type);
      skulls.UnionWith(InScene<SkullLogic>());
    }
    Run(p, 3);
    Assert.All(customers, c => Assert.False(c.isAlive));
    Assert.Single(skulls);
  }

  [Fact]
  public void TargetArrowMarksOnlyTheTargetedType()
  {
    using var p = Level("Z1M4");
    TargetArrow arrow = GameObject.Find("Game").transform.GetComponentInChildren<TargetArrow>();
    Bake(p);
    List<IKillable> Alive(EnemyType type) => EnemyManager.Instance.SpawnList.Select(g => g.GetComponent<IKillable>()).Where(k => k.isAlive && k.Type == type).ToList();
    while (Alive(EnemyType.Imp).Count == 0)
      Run(p, 0.1f);
    Throw(p, EnemyType.Imp);
    while (Alive(EnemyType.Peasant).Count < 2)
      Run(p, 0.1f);
    IKillable first = Alive(EnemyType.Peasant)[0];
    Throw(p, EnemyType.Peasant);
    // The imps' frame, with no imp in: the marker hides, and the peasant's fall doesn't bring it back.
    p.Do("D");
    while (first.isAlive)
      Run(p, 0.1f);
    Assert.Contains("Target: Imp\n", p.Screen);
    Assert.False(arrow.sprite.activeSelf);
  }

  [Fact]
  public void BossLevelLostWhenNoBreadIsBaked()
  {
    using var p = Level("Z2M10");
    bool noBread = false;
    for (int i = 0; i < 400 && !GameManager.isGameOver; i++)
    {
      Run(p, 0.5f);
      noBread |= p.Screen.Contains("NoBread: NO BREAD");
    }
    p.Do("wait 5");
    Assert.True(noBread);
    Assert.Contains("BreadSold: 0/8", p.Screen);
    Assert.DoesNotContain("Star1", p.Screen);
    Assert.Equal(0, MapManager.Instance.Get("Z2M10").Rating);
    Assert.True(SD.Load("Z2M10_wasPlayed", User, false));
  }

  [Fact]
  public void WrongKeyResetsTheBakingCombo()
  {
    using var p = Level("Z1M3");
    Run(p, 0.3f);
    string first = Pending(p, "BakeKey");
    p.Do(first);
    Assert.Contains("BakeKey: [" + first.Replace("Arrow", "") + "]", p.Screen);
    string second = Pending(p, "BakeKey");
    p.Do(new[] { "UpArrow", "DownArrow", "LeftArrow" }.First(k => k != second));
    Assert.DoesNotContain("BakeKey: [", p.Screen);
    Assert.Equal(first, Pending(p, "BakeKey"));
  }

  [Fact]
  public void RetryRestartsTheLevelAndExitGoesToTitle()
  {
    using var p = Level("Z1M3");
    Lose(p);
    p.Do("DownArrow", "Return", "wait 0.5");
    Assert.Equal("Game", p.Scene);
    Assert.False(GameManager.isGameOver);
    Assert.DoesNotContain("BreadSold", p.Screen);
    Lose(p);
    p.Do("DownArrow", "DownArrow", "Return", "wait 1");
    Assert.Equal("Title", p.Scene);
  }

  [Theory]
  [InlineData("Z1M10", 8, "Boss1Attack")]
  [InlineData("Z2M10", 3, "Boss2Gust")]
  [InlineData("Z3M10", 13, "Boss3Raise")]
  [InlineData("Z4M10", 32, "Boss4Spell")]
  [InlineData("Z5M10", 14, null)]
  public void EachBossRunsItsOwnLogic(string mapID, float seconds, string sfx)
  {
    using var p = Level(mapID);
    Bake(p);
    Run(p, seconds);
    if (sfx != null)
      Assert.Contains(GameObject.Find("Managers").GetComponentsInChildren<AudioSource>(true), s => s.name == "sfx" + sfx + "(Clone)");
    List<EnemyType> types = EnemyManager.Instance.GetActiveTypes();
    if (mapID == "Z3M10" || mapID == "Z5M10")
      Assert.Contains(EnemyType.MagickedBones, types);
    if (mapID == "Z4M10")
      Assert.Equal(0.7f, GameManager.Instance.SkullSpeedModifier);
    if (mapID == "Z5M10")
    {
      // Bread Death floats a unit around its rest point, a unit left of where it came in (x 5).
      Transform death = InScene<BossLogic_BreadDeath>().First().transform;
      Assert.InRange(death.position.x, 3f, 5f);
    }
  }

  [Fact]
  public void BreadBotBuysThroughItsDrone()
  {
    using var p = Level("Z5M6");
    Bake(p);
    EnemyMovement_BreadBot bot = null;
    for (int i = 0; i < 300 && !(bot && !bot.isEntering); i++)
    {
      Run(p, 0.1f);
      bot = EnemyManager.Instance.SpawnList.Select(g => g.GetComponent<EnemyMovement_BreadBot>()).FirstOrDefault(b => b);
    }
    Assert.True(bot.Stats.isHoldingBread);
    Assert.True(bot.transform.position.x > 0);
  }

  [Fact]
  public void FirstLevelTutorialsShowOnce()
  {
    using var p = new Play().Boot();
    p.Do("wait 2", "Return", "wait 1", "Return", "wait 1", "Return", "wait 2", "Return", "wait 0.5");
    Assert.Contains("Tutorial1: ", p.Screen);
    p.Do("Escape", "wait 0.1");
    Assert.Contains("Customer: PEASANT", p.Screen);
    p.Do("Escape", "wait 1");
    Assert.Contains("Tutorial2: ", p.Screen);
    p.Do("Escape", "wait 1");
    Assert.Contains("Tutorial3: ", p.Screen);
    p.Do("Escape");
    Bake(p);
    p.Do("wait 1");
    Assert.Contains("Tutorial4: ", p.Screen);
    p.Do("Escape");
    Assert.True(SD.Load("tutorial1", User, false));
    LoadManager.Instance.ReloadScene();
    p.Do("wait 1");
    Assert.DoesNotContain("Tutorial", p.Screen);
  }

  [Fact]
  public void NewCustomerCardsShowOnTheirFirstLevel()
  {
    using var p = Level("Z1M3");
    Assert.Contains("Customer: IMP", p.Screen);
    Assert.Contains("CardKey: Left\n  CardKey: Right", p.Screen);
    p.Do("Escape", "wait 0.1");
    Assert.Contains("Customer: PEASANT", p.Screen);
    p.Do("Escape", "wait 0.1");
    Assert.DoesNotContain("Customer:", p.Screen);
    Assert.False(TimeManager.isPaused);
  }

  [Fact]
  public void ChosenBakerPlaysTheLevelAndTheWagonSkullIsThrown()
  {
    using var p = Level("Z1M3", () =>
    {
      SD.Save("bakerType", (int)BakerType.Cat, User);
      SD.SaveList("trinketIndex", new List<int> { TrinketManager.Instance.Get(TrinketType.FlameSkull).ID }, User);
      SD.Save("wagonTrinket3", 0, User);
    });
    GameObject root = GameObject.Find("Game");
    Bake(p);
    p.Do("wait 2", "Space");
    Assert.Equal("CatIdle", root.transform.GetComponentInChildren<PlayerAnimation>().character.CurrentClip.name);
    SkullAnimation skull = null;
    Serve(p, () => skull = InScene<SkullAnimation>().FirstOrDefault());
    Assert.Equal("FlameSkull", skull.animator.CurrentClip.name);
    // Space readied the special skull of the flame skull trinket.
    Assert.Equal("SkullNecro(Clone)", skull.name);
  }
}
