using TordaVio;
using UnityEngine;

/// <summary>
/// The objects that outlive scenes, created once before the first scene, with the data files and the
/// pools they hold.
/// </summary>
public static class Managers
{
  /// <summary>
  /// Every sound the scripts play, each a pool entry sfx&lt;Name&gt;.
  /// </summary>
  static readonly string[] Sounds =
  {
    "Boss1Attack", "Boss1Hop", "Boss2Gust", "Boss2Roar", "Boss2Walk", "Boss3Raise", "Boss3Snort", "Boss3Speed",
    "Boss3Spell", "Boss4Spell", "BreadCombo", "BreadCooked", "BreadFloat", "Button", "CutsceneSFX1", "CutsceneSFX2",
    "CutsceneSFX3", "CutsceneSFX4", "CutsceneSFX5", "CutsceneSFX6", "CutsceneSFX7", "EnemyHitA2", "EnemyHitB1", "EnemyHitC3",
    "EnemyHitG1", "Error1", "EyeFlash", "Flame", "FrameSlide", "Growl", "HappyFace", "Hover", "KeyPress", "LadAttack",
    "Lightning", "MobWalk", "Perfect", "SelectTarget", "SkullBonk", "SkullDrop", "SkullHit", "StarGet", "SweatDrop",
    "UITick", "Unlock", "Coin", "BossDeath"
  };

  public static void Create()
  {
    GameObject root = Build.Obj("Managers");
    root.AddComponent<DontDestroy>();
    root.AddComponent<SteamManager>();
    root.AddComponent<LoadManager>();
    root.AddComponent<SettingsManager>();
    root.AddComponent<TimeManager>();
    root.AddComponent<UIManager>();
    root.AddComponent<tk2dUIManager>();
    root.AddComponent<EarlyAccessManager>();
    root.AddComponent<AchievementManager>().database = Build.Data("achievements.xml");
    root.AddComponent<BakerManager>().database = Build.Data("bakers.xml");
    root.AddComponent<MapManager>().database = Build.Data("maps.xml");
    root.AddComponent<PaletteManager>().database = Build.Data("palettes.xml");
    root.AddComponent<TrinketManager>().database = Build.Data("trinkets.xml");
    root.AddComponent<AudioSource>();
    root.AddComponent<AudioManager>();
    root.AddComponent<UnlockManager>();

    SuperHax hax = root.AddComponent<SuperHax>();
    hax.enemyDB = Build.Data("enemies.xml");
    hax.achievementDB = Build.Data("achievements.xml");
    hax.bakerDB = Build.Data("bakers.xml");
    hax.mapDB = Build.Data("maps.xml");
    hax.paletteDB = Build.Data("palettes.xml");
    hax.skullDB = Build.Data("trinkets.xml");

    PoolShark pool = root.AddComponent<PoolShark>();
    foreach (string sound in Sounds)
      pool.prefabs.Add(Build.Prefab(Build.Make<AudioSource>("sfx" + sound).gameObject));
    pool.prefabs.Add(Build.Prefab(Coin("LargeMonies", 10)));
    pool.prefabs.Add(Build.Prefab(Coin("SmallMonies", 1)));
    Build.Fill(root);
  }

  /// <summary>
  /// The pop-ups of UnlockManager, which releases its items on the zone maps only. They are made
  /// after the map's own objects, so that the Return that closes one is not also taken by the wagon.
  /// </summary>
  public static void Popups(Transform parent)
  {
    UIUnlock unlock = Build.Make<UIUnlock>("Unlock", parent);
    unlock.largeMoniesPrefab = "LargeMonies";
    unlock.smallMoniesPrefab = "SmallMonies";
    unlock.mainContainer = Build.Obj("Popup", unlock.transform);
    Transform popup = unlock.mainContainer.transform;
    // One container an unlock type, each holding what shows that type.
    unlock.containerBaker = Build.Obj("Baker", popup);
    unlock.labelBakerName = Build.Text("labelBakerName", unlock.containerBaker.transform);
    unlock.animatorBaker = Build.Make<tk2dSpriteAnimator>("animatorBaker", unlock.containerBaker.transform);
    unlock.containerPalette = Build.Obj("Palette", popup);
    unlock.labelPaletteName = Build.Text("labelPaletteName", unlock.containerPalette.transform);
    unlock.spriteColor = Build.Make<tk2dSprite>("spriteColor", unlock.containerPalette.transform).GetComponent<Renderer>();
    unlock.containerAchievement = Build.Obj("Achievement", popup);
    unlock.labelAchievementName = Build.Text("labelAchievementName", unlock.containerAchievement.transform);
    unlock.spriteAchievement = Build.Make<tk2dSprite>("spriteAchievement", unlock.containerAchievement.transform);
    unlock.containerBonusLevel = Build.Obj("BonusLevel", popup);
    unlock.containerSkull = Build.Obj("Trinket", popup);
    unlock.labelSkullName = Build.Text("labelSkullName", unlock.containerSkull.transform);
    unlock.animatorSkull = Build.Make<tk2dSpriteAnimator>("animatorSkull", unlock.containerSkull.transform);
    Build.Button("Close", popup, unlock, "Hide").selectOnEnable = true;
    UIMessage message = Build.Make<UIMessage>("Message", parent);
    message.window = Build.Obj("Window", message.transform);
    message.labelHeader = Build.Text("labelHeader", message.window.transform);
    message.labelMessage = Build.Text("labelMessage", message.window.transform);
    Build.Button("Close", message.window.transform, message, "Hide").selectOnEnable = true;
  }

  /// <summary>
  /// A coin that flies to its end point and pays out.
  /// </summary>
  public static GameObject Coin(string name, int value)
  {
    MoniesObject coin = Build.Make<MoniesObject>(name);
    coin.gameObject.AddComponent<Rigidbody2D>();
    coin.value = value;
    coin.sfx = "Coin";
    return coin.gameObject;
  }
}
