/*
 * Registers the MapLoader, zone map and Shop builders by scene name. When its scene loads, each
 * builder makes a root through Scenes.Root, hangs that scene's objects beneath it, and wires their
 * fields. It finishes with Build.Fill, so only fields left empty get placeholders. ZoneMap lays
 * out twelve level buttons joined by splines, then adds the wagon, the level info and counters, a
 * top menu, and the windows that menu opens. Grid, Pages and Item are shared helpers for navigable
 * slots and page turning.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The builders of MapLoader, the zone maps and the Shop.
/// </summary>
public static class MapScenes
{
  /// <summary>
  /// Indexed by zone number minus one.
  /// </summary>
  static readonly string[] ZoneNames = { "MEADOW", "VOLCANO", "GRAVEYARD", "TUNDRA", "VOID" };

  public static void Register()
  {
    SceneManager.Register("MapLoader", Loader);
    for (int i = 1; i <= 5; i++)
    {
      // Copies the loop variable so that each lambda keeps its own zone. A captured i would read 6
      // by the time the builders run.
      int zone = i;
      SceneManager.Register("MapZone" + zone, () => ZoneMap(zone));
    }
    SceneManager.Register("Shop", Shop);
  }

  static void Loader()
  {
    GameObject root = Scenes.Root("MapLoader");
    // The list order gives zone 1 at index 0.
    root.AddComponent<MapLoader>().maps = new List<string> { "MapZone1", "MapZone2", "MapZone3", "MapZone4", "MapZone5" };
    Build.Fill(root);
  }

  /// <summary>
  /// A zone: its twelve levels (M1 to M10 on a path from left to right, M11 above M5, M12 above M10, the
  /// zone ends at M1 and M10), the wagon, the level info, the counters, the top menu and its windows.
  /// </summary>
  static void ZoneMap(int zone)
  {
    GameObject root = Scenes.Root("MapZone" + zone);
    Transform t = root.transform;

    var levels = new List<MapLevelButton>();
    for (int m = 1; m <= 12; m++)
    {
      MapLevelButton level = Build.Make<MapLevelButton>($"Z{zone}M{m}", t);
      // Zero-based across all zones. For example, zone 2 M1 gets (2-1)*12+1-1 = 12, and the IDs
      // span 0 to 59.
      level.mapID = (zone - 1) * 12 + m - 1;
      // M1 to M10 sit at x = 32·m on y 0. M11 sits at x 160 (M5's x) and M12 at x 320 (M10's x),
      // both at y 32.
      level.transform.position = m <= 10 ? new Vector3(m * 32, 0) : new Vector3(m == 11 ? 160 : 320, 32);
      level.art = Build.Obj("Art", level.transform);
      level.spriteStar1 = Build.Make<tk2dSprite>(level.name + "Star1", level.transform);
      level.spriteStar2 = Build.Make<tk2dSprite>(level.name + "Star2", level.transform);
      level.spriteStar3 = Build.Make<tk2dSprite>(level.name + "Star3", level.transform);
      levels.Add(level);
    }
    // Joins index pairs 0–1 through 8–9 left to right. Positions must already be set, because Link
    // copies them into the splines.
    for (int m = 1; m < 10; m++)
      Link(t, levels[m - 1], levels[m], true);
    // Index 4 is M5 and index 10 is M11. Index 9 is M10 and index 11 is M12.
    Link(t, levels[4], levels[10], false);
    Link(t, levels[9], levels[11], false);
    // Zone links are zero-based zone indices. Zone 3 gets zoneLeft 1 (zone 2) and zoneRight 3
    // (zone 4). Zone 1 has no left link and zone 5 has no right link.
    if (zone > 1)
      levels[0].zoneLeft = zone - 2;
    if (zone < 5)
      levels[9].zoneRight = zone;

    MapWagon wagon = Build.Make<MapWagon>("Wagon", t);
    Build.Add(wagon.gameObject, typeof(tk2dSpriteAnimator));
    // The list is in M1..M12 order, so index m-1 is level m.
    wagon.levelList = levels;
    wagon.moveUp = Prompt(wagon, "Up");
    wagon.moveDown = Prompt(wagon, "Down");
    wagon.moveLeft = Prompt(wagon, "Left");
    wagon.moveRight = Prompt(wagon, "Right");
    for (int i = 0; i < 4; i++)
    {
      WagonTrinket trinket = Build.Make<WagonTrinket>("Trinket" + (i + 1), wagon.transform);
      trinket.index = i;
      trinket.sprite = Build.Make<tk2dSpriteAnimator>(trinket.name, trinket.transform);
    }

    UIZoneMapInfo info = Build.Make<UIZoneMapInfo>("LevelInfo", t);
    info.window = Build.Obj("Window", info.transform);
    info.labelName = Build.Text("Level", info.window.transform);
    info.info = Build.Obj("Results", info.window.transform);
    info.labelBreadSold = Build.Text("Sold", info.info.transform);
    info.labelBreadTaken = Build.Text("Taken", info.info.transform);
    info.labelMonies = Build.Text("Monies", info.info.transform);
    info.locked = Build.Obj("Locked", info.window.transform);
    info.labelTeabags = Build.Text("Unlock", info.locked.transform);
    Counters(t);

    // The top menu comes before the windows (its clicks are hooked once they exist), so that Escape in a
    // window closes only the window.
    Transform menu = Build.Obj("TopMenu", t).transform;
    string[] items = { "Shop", "Zones", "Achievements", "Customers", "Bakers", "Decorations", "Palettes" };
    var top = new UINavigator[items.Length];
    for (int i = 0; i < items.Length; i++)
    {
      // Build.Button adds an empty delegate here; clearing it leaves only the handlers that Click
      // adds later.
      top[i] = Build.Button(items[i], menu, null, null);
      top[i].GetComponent<UIButton>().onClick.Clear();
      top[i].waitForWindows = true;
      top[i].gameObject.AddComponent<MapMenuNavigation>().wagon = wagon;
    }
    Build.Row(top);
    // Adds a second pairing between Shop and Achievements that skips the Zones button, in both
    // directions.
    top[0].altNavRight = top[2];
    top[2].altNavLeft = top[0];
    wagon.menuNav = top[0];

    UIMap map = Build.Make<UIMap>("UIMap", t);
    map.zoneButton = top[1].gameObject;
    map.shopLockIcon = Build.Text("ShopLocked", top[0].transform, "LOCKED").gameObject;
    // Starts inactive, with a text and a Shop button that calls LoadShop on the map.
    map.shopMessage = Build.Make<UIShopMessage>("ShopMessage", t, false);
    Build.Text("Message", map.shopMessage.transform, "NOT ENOUGH TEA BAGS: GET MORE AT THE SHOP");
    Build.Button("Shop", map.shopMessage.transform, map, "LoadShop").selectOnEnable = true;

    UIWindow zones = Build.Make<UIWindow>("ZonesWindow", t, false);
    var zoneNavs = new List<UINavigator>();
    for (int z = 1; z <= 5; z++)
    {
      UIZoneListItem item = Item<UIZoneListItem>("Zone" + z, zones.transform, "Select", 0);
      item.zone = (Zone)(z - 1);
      // Set to the mapID of the previous zone's M10. For z = 2 this is 0*12+9 = 9, which is Z1M10.
      // Zone 1 uses -1.
      item.requiredMap = z > 1 ? (z - 2) * 12 + 9 : -1;
      Build.Text(item.name, item.transform, ZoneNames[z - 1]);
      zoneNavs.Add(item.GetComponent<UINavigator>());
    }
    zoneNavs[0].selectOnEnable = true;
    Build.Column(zoneNavs.ToArray());

    // The windows are built here, after the top menu. Index i-1 serves top item i, so Zones opens
    // windows[0] and Palettes opens windows[5].
    UIWindow[] windows = { zones, Achievements(t), Customers(t), Bakers(t), Decorations(t), Palettes(t) };
    Click(top[0], map, "LoadShop");
    // Zones has no content ID, so it gets no NEW icon. The Shop button ends with LoadShop followed
    // by Hide on its icon, in the order the delegates are added.
    string[] content = { "ShopItems", null, "Achievements", "Customers", "Bakers", "Decorations", "Palettes" };
    for (int i = 0; i < items.Length; i++)
    {
      if (i > 0)
        Click(top[i], windows[i - 1], "Show");
      if (content[i] == null)
        continue;
      NewContentIcon icon = Build.Make<NewContentIcon>("New" + content[i], top[i].transform);
      icon.contentID = content[i];
      icon.gameObject.AddComponent<tk2dTextMesh>().text = "NEW";
      Click(top[i], icon, "Hide");
    }
    Managers.Popups(t);
    // Runs last so the fields set above are kept and only the empty ones get placeholders.
    Build.Fill(root);
  }

  /// <summary>
  /// Joins a and b by a route: b right of a, or above it. Each button holds the route that leads to it.
  /// </summary>
  static void Link(Transform t, MapLevelButton a, MapLevelButton b, bool right)
  {
    MapSpline spline = Build.Make<MapSpline>(a.name + "-" + b.name, t);
    // The points are world positions, in the order a then b.
    spline.points.Add(a.transform.position);
    spline.points.Add(b.transform.position);
    if (right)
    {
      a.right = b;
      b.left = a;
      b.splineRight = spline;
      a.splineLeft = spline;
      a.flipLeft = true;
    }
    else
    {
      a.up = b;
      b.down = a;
      b.splineUp = spline;
      a.splineDown = spline;
      a.flipDown = true;
    }
  }

  /// <summary>
  /// A direction prompt of the wagon, shown as a text.
  /// </summary>
  static tk2dSpriteAnimator Prompt(MapWagon wagon, string direction)
  {
    // The prompt keeps an animator for the wagon's scripts and shows its direction as text.
    tk2dSpriteAnimator prompt = Build.Make<tk2dSpriteAnimator>("Move" + direction, wagon.transform);
    prompt.gameObject.AddComponent<tk2dTextMesh>().text = direction.ToUpper();
    return prompt;
  }

  #region Windows

  /// <summary>
  /// The slots are made before the window, so that they listen to their navigators before it hides.
  /// </summary>
  static UIWindow Achievements(Transform t)
  {
    GameObject go = Build.Obj("AchievementsWindow", t);
    Transform grid = Build.Obj("Grid", go.transform).transform;
    // A null method means the slots get navigators but no UIButton.
    foreach (UIAchievementItem item in Grid<UIAchievementItem>("Achievement", grid, 9, null))
    {
      item.icon = Build.Make<tk2dSprite>(item.name, item.transform);
      item.newText = Build.Text("New" + item.name, item.transform, "NEW").gameObject;
    }
    UIAchievements window = go.AddComponent<UIAchievements>();
    window.grid = grid;
    // With 9 slots in 3 columns, slots 0, 3 and 6 turn pages left and slots 2, 5 and 8 turn them
    // right.
    Pages(window, grid, 3);
    window.labelPage = Build.Text("Page", go.transform);
    window.labelDescription = Build.Text("Description", go.transform);
    window.progressBar = Build.Obj("ProgressBar", go.transform);
    window.labelProgress = Build.Text("Progress", window.progressBar.transform);
    window.rewardHeader = Build.Text("Rewards", go.transform, "REWARDS").gameObject;
    window.rewardOrganizer = Build.Make<ContentOrganizer>("RewardList", go.transform);
    Transform rewards = window.rewardOrganizer.transform;
    window.moniesReward = Build.Obj("MoniesReward", rewards);
    window.labelMonies = Build.Text("RewardMonies", window.moniesReward.transform);
    window.paletteReward = Build.Obj("PaletteReward", rewards);
    window.labelPalette = Build.Text("RewardPalette", window.paletteReward.transform);
    window.bakerReward = Build.Text("RewardBaker", rewards, "BAKER").gameObject;
    window.trinketReward = Build.Text("RewardTrinket", rewards, "TRINKET").gameObject;
    return window;
  }

  static UIWindow Customers(Transform t)
  {
    UICustomerIndex window = Build.Make<UICustomerIndex>("CustomersWindow", t, false);
    window.db = Build.Data("enemies.xml");
    window.indexParent = Build.Obj("Grid", window.transform).transform;
    // Each slot's parent field points to its own object.
    foreach (UICustomerIndexItem item in Grid<UICustomerIndexItem>("Customer", window.indexParent, 9, null))
      item.parent = item.gameObject;
    Pages(window, window.indexParent, 3);
    window.enemyName = Build.Text("CustomerName", window.transform);
    window.enemyDescription = Build.Text("CustomerDescription", window.transform);
    window.labelPage = Build.Text("Page", window.transform);
    window.keyCombo = Build.Make<KeyComboDisplay>("Combo", window.transform);
    window.keyCombo.eventsEnabled = false;
    KeySprite key = Build.Make<KeySprite>("Key", window.transform);
    // A one-arrow key built inside the window, then made into a filled prefab for the combo
    // display.
    key.arrows = new[] { Build.Make<tk2dSprite>("Key", key.transform) };
    window.keyCombo.keyPrefab = Build.Prefab(key.gameObject);
    return window;
  }

  static UIWindow Bakers(Transform t)
  {
    UIBakerIndex window = Build.Make<UIBakerIndex>("BakersWindow", t, false);
    window.db = Build.Data("bakers.xml");
    // Three items per page match the three slots and the three-column paging, so slot 0 pages left
    // and slot 2 pages right.
    window.itemsPerPage = 3;
    window.indexParent = Build.Obj("Grid", window.transform).transform;
    foreach (UIBakerIndexItem item in Grid<UIBakerIndexItem>("Baker", window.indexParent, 3, "Select"))
    {
      item.parent = item.gameObject;
      item.lockSprite = Build.Text(item.name, item.transform, "LOCKED").gameObject;
      item.selectedSprite = Build.Text(item.name, item.transform, "CHOSEN").gameObject;
    }
    Pages(window, window.indexParent, 3);
    window.labelPage = Build.Text("Page", window.transform);
    return window;
  }

  static UIWindow Decorations(Transform t)
  {
    UIDecoration window = Build.Make<UIDecoration>("DecorationsWindow", t, false);
    var navs = new List<UINavigator>();
    for (int i = 0; i < 4; i++)
    {
      // Slots get no click method and stay at navigator level 0. They are linked into a single
      // column below.
      WagonTrinketDisplay slot = Item<WagonTrinketDisplay>("Slot" + (i + 1), window.transform, null, 0);
      slot.index = i;
      slot.sprite = Build.Make<tk2dSpriteAnimator>(slot.name, slot.transform);
      window.trinkets.Add(slot);
      navs.Add(slot.GetComponent<UINavigator>());
    }
    navs[0].selectOnEnable = true;
    Build.Column(navs.ToArray());
    return window;
  }

  static UIWindow Palettes(Transform t)
  {
    UIPaletteList window = Build.Make<UIPaletteList>("PalettesWindow", t, false);
    window.listParent = Build.Obj("List", window.transform).transform;
    var navs = new List<UINavigator>();
    // The slot count follows the component's own itemsPerPage value.
    for (int i = 0; i < window.itemsPerPage; i++)
    {
      UIPaletteItem item = Item<UIPaletteItem>("Palette" + (i + 1), window.listParent, "SelectPalette", 1);
      item.label = Build.Text(item.name, item.transform);
      item.selectedSprite = Build.Text(item.name, item.transform, "CHOSEN").gameObject;
      // item.nav was set by Item through the reflected nav field.
      navs.Add(item.nav);
    }
    Build.Column(navs.ToArray());
    window.labelPage = Build.Text("Page", window.transform);
    return window;
  }

  /// <summary>
  /// Window slots in rows of three, each with its navigator (level 1); the first is selected on show.
  /// </summary>
  static List<T> Grid<T>(string name, Transform parent, int count, string method) where T : MonoBehaviour
  {
    var slots = new List<T>();
    var navs = new List<UINavigator>();
    for (int i = 0; i < count; i++)
    {
      slots.Add(Item<T>(name + (i + 1), parent, method, 1));
      navs.Add(slots[i].GetComponent<UINavigator>());
      // Links each slot to the one on its left in the same row. For i = 4 this joins slots 3 and
      // 4.
      if (i % 3 > 0)
        Build.Row(navs[i - 1], navs[i]);
      // Links each slot to the one three places earlier, which sits above it. For i = 4 this joins
      // slots 1 and 4.
      if (i >= 3)
        Build.Column(navs[i - 3], navs[i]);
    }
    // Needs a count of at least 1. The callers pass 9 or 3.
    navs[0].selectOnEnable = true;
    return slots;
  }

  /// <summary>
  /// The first slot of each row turns to the previous page on Left, the last to the next one on Right.
  /// </summary>
  static void Pages(UIWindow window, Transform slots, int columns)
  {
    // Only direct children of slots are counted, so the slots' own children do not shift the
    // columns.
    for (int i = 0; i < slots.childCount; i++)
      if (i % columns == 0 || i % columns == columns - 1)
      {
        UIPaginator pages = slots.GetChild(i).gameObject.AddComponent<UIPaginator>();
        pages.window = window;
        // The middle column gets no paginator. With a single column, each slot gets one paginator
        // that turns left.
        pages.left = i % columns == 0;
      }
  }

  #endregion

  /// <summary>
  /// The shop: three trinket slots, the tea-bag slot and its window, the counters and the way back.
  /// </summary>
  static void Shop()
  {
    GameObject root = Scenes.Root("Shop");
    Transform t = root.transform;
    ShopManager shop = root.AddComponent<ShopManager>();
    var navs = new List<UINavigator>();
    for (int i = 1; i <= 4; i++)
    {
      // Slots 1 to 3 are trinket items and slot 4 is the tea-bag slot.
      UIShopItem slot = Item<UIShopItem>(i < 4 ? "Item" + i : "TeaBags", t, null, 0);
      slot.labelPrice = Build.Text(slot.name, slot.transform);
      slot.spriteItem = Build.Make<tk2dSpriteAnimator>(slot.name, slot.transform);
      slot.nav.waitForWindows = true;
      navs.Add(slot.nav);
      if (i < 4)
        shop.slots.Add(slot);
      else
        shop.teabagSlot = slot;
    }
    navs[0].selectOnEnable = true;
    navs.Add(Build.Button("Back", t, shop, "Back"));
    navs[4].waitForWindows = true;
    // After the Back button is added at index 4, the row runs Item1, Item2, Item3, TeaBags, Back.
    Build.Row(navs.ToArray());

    // After the slots, so that the Return that buys in the window is not read by a slot as well.
    UIShopTeabags window = Build.Make<UIShopTeabags>("TeaBagsWindow", t, false);
    shop.teabagWindow = window;
    window.amountNav = Build.Make<UINavigator>("Amount", window.transform);
    window.amountNav.selectOnEnable = true;
    window.labelAmount = Build.Text("Amount", window.transform);
    window.labelCost = Build.Text("Cost", window.transform);
    Counters(t);
    Build.Fill(root);
  }

  static void Counters(Transform t)
  {
    // One object carries both totals, each with its own text mesh.
    UITotalMonies monies = Build.Make<UITotalMonies>("Counters", t);
    monies.label = Build.Text("TotalMonies", monies.transform);
    monies.gameObject.AddComponent<UITotalTeabags>().label = Build.Text("TotalTeaBags", monies.transform);
  }

  /// <summary>
  /// A slot of type T on an object with its own navigator (set as the slot's nav where it has one),
  /// whose click calls method on the slot, when given.
  /// </summary>
  public static T Item<T>(string name, Transform parent, string method, int level) where T : MonoBehaviour
  {
    T item = Build.Make<T>(name, parent);
    // Build.Add also puts a tk2dUIItem on the object when none is present.
    UINavigator nav = (UINavigator)Build.Add(item.gameObject, typeof(UINavigator));
    nav.level = level;
    // A public instance field named nav is looked up. Types without one are skipped.
    typeof(T).GetField("nav")?.SetValue(item, nav);
    // A UIButton is added only when a method is given, so Click cannot be used on a slot made
    // without one.
    if (method != null)
      ((UIButton)Build.Add(item.gameObject, typeof(UIButton))).onClick.Add(new EventDelegate(item, method));
    return item;
  }

  static void Click(UINavigator nav, MonoBehaviour target, string method)
  {
    // Requires a UIButton on the navigator's object. Handlers run in the order they were added.
    nav.GetComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
  }
}
