using System;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The builder of the Game scene (a level) and the prefabs it hands on.
/// </summary>
public static class GameScene
{
  /// <summary>
  /// The height customers walk at (where the necromancer raises his minions).
  /// </summary>
  const float Ground = -4.875f;

  public static void Register()
  {
    SceneManager.Register("Game", Game);
  }

  static void Game()
  {
    GameObject root = Scenes.Root("Game");
    Transform t = root.transform;
    root.AddComponent<ProCamera2DShake>();
    root.AddComponent<Labels>();

    // Counters; coins fly to the monies counter.
    UIMoniesCounter monies = Build.Make<UIMoniesCounter>("Coins", t);
    monies.label = monies.gameObject.AddComponent<tk2dTextMesh>();
    UIBreadCounter breads = Build.Make<UIBreadCounter>("Bread", t);
    breads.label = breads.gameObject.AddComponent<tk2dTextMesh>();

    GameManager game = Build.Make<GameManager>("GameManager", t);
    game.moniesPrefab = "LargeMonies";
    game.moniesEnd = monies.transform;

    // Customers, minions and bosses.
    EnemyManager enemies = Build.Make<EnemyManager>("EnemyManager", t);
    enemies.database = Build.Data("enemies.xml");
    enemies.spawnPoint = Point("SpawnPoint", t, 8, Ground);
    enemies.endPoint = Point("EndPoint", t, 0, Ground);
    enemies.bossSpawnPoint = Point("BossSpawnPoint", t, 5, Ground);
    enemies.clock = Build.Make<tk2dSprite>("Clock", t);
    EnemyDrone drone = Build.Make<EnemyDrone>("Drone");
    Build.Text("Drone", drone.transform, "DRONE");
    // Not filled: the bot it buys for is given when it is launched.
    Build.Prefab(drone.gameObject, false);
    enemies.enemyPrefabs = new List<GameObject>();
    for (EnemyType type = EnemyType.Peasant; type < EnemyType.BreadEaterPlant; type++)
      enemies.enemyPrefabs.Add(Enemy(type, drone.gameObject));
    GameObject bones = enemies.enemyPrefabs[(int)EnemyType.MagickedBones];
    enemies.bossPrefabs = new List<GameObject>
    {
      Boss<BossLogic_BreadEaterPlant>(EnemyType.BreadEaterPlant, plant => plant.minionPrefab = Minion("PlantMinion", EnemyType.Imp)),
      Boss<BossLogic_Dragon>(EnemyType.Dragon, null),
      Boss<BossLogic_Necromancer>(EnemyType.Necromancer, necromancer => necromancer.minionPrefab = bones),
      Boss<BossLogic_IceMage>(EnemyType.IceMage, null),
      Boss<BossLogic_BreadDeath>(EnemyType.BreadDeath, death =>
      {
        death.minionPrefab = Minion("BreadDeathMinion", EnemyType.MagickedBones);
        death.minionSpawn = Point("MinionSpawn", death.transform, 0, 1);
      }),
    };

    // Baking and throwing: the combos shown as arrow keys, the targets, the skulls.
    Build.Make<BreadBaker>("BreadBaker", t);
    Build.Make<PlayerInput>("PlayerInput", t);
    Build.Make<BakingKeyDisplay>("BakingKeys", t).keyPrefab = Key("BakeKey");
    Build.Make<KeyComboDisplay>("ComboKeys", t).keyPrefab = Key("ComboKey");
    EnemyTargeter targeter = Build.Make<EnemyTargeter>("Targeter", t);
    ContentOrganizer frames = Build.Make<ContentOrganizer>("Frames", t);
    frames.xSpacing = 1.5f;
    targeter.frameParent = frames.transform;
    targeter.keyHints = Build.Text("TargetKeys", t, "A / D").gameObject;
    EnemyTargetFrame frame = Build.Make<EnemyTargetFrame>("Frame");
    frame.borderSelected = Build.Make<tk2dSlicedSprite>("Target", frame.transform);
    frame.borderSelected.gameObject.AddComponent<tk2dTextMesh>();
    targeter.framePrefab = Build.Prefab(frame.gameObject);
    Build.Make<TargetArrow>("TargetArrow", t);
    SkullSpawner spawner = Build.Make<SkullSpawner>("SkullSpawner", t);
    spawner.transform.localPosition = new Vector3(-2, -2);
    spawner.homePoint = Point("SkullHome", t, -2, -3);
    // The default skull, then the special ones that Space readies, one for each skull trinket.
    foreach (string kind in new[] { "Default", "Crazed", "Flower", "Necro", "Gemmed", "Demon" })
    {
      GameObject skull = Build.Obj("Skull" + kind);
      skull.AddComponent<Rigidbody2D>();
      skull.AddComponent<SkullLogic_Default>();
      skull.AddComponent<SkullAnimation>().animator = (tk2dSpriteAnimator)Build.Add(skull, typeof(tk2dSpriteAnimator));
      typeof(SkullSpawner).GetField("skullPrefab" + kind).SetValue(spawner, Build.Prefab(skull));
    }
    Build.Add(Build.Obj("SkullCage", t), typeof(tk2dSpriteAnimator)).gameObject.AddComponent<SkullCageObject>();

    // The stage: the baker jumps from the oven to the skulls when the baking is done.
    GameObject oven = Build.Make<tk2dSprite>("BakerAtOven", t).gameObject;
    PlayerAnimation baker = Build.Make<PlayerAnimation>("Baker", t);
    baker.character = Build.Make<tk2dSpriteAnimator>("Character", baker.transform);
    baker.sweatBubble = Build.Make<tk2dSpriteAnimator>("Sweat", baker.transform);
    Transform landing = Point("Landing", t, -2, -3.5f);
    foreach (bool isCharacter in new[] { false, true })
    {
      CharacterFlipper flipper = Build.Make<CharacterFlipper>(isCharacter ? "CharacterFlipper" : "BakerFlipper", t);
      flipper.isCharacter = isCharacter;
      flipper.endPoint = landing;
      flipper.startCharacter = oven;
      flipper.endCharacter = baker.gameObject;
      Build.Make<tk2dSprite>("Jump", flipper.transform);
    }
    GameCampfire fire = Build.Make<GameCampfire>("Campfire", t);
    tk2dSpriteAnimator flames = (tk2dSpriteAnimator)Build.Add(fire.gameObject, typeof(tk2dSpriteAnimator));
    flames.DefaultClip = "FireIdle";
    flames.playAutomatically = true;
    Build.Make<tk2dSprite>("Background", t).gameObject.AddComponent<BackgroundSelector>();
    Build.Make<CameraTarget>("CameraTarget", t);
    CloudSpawner clouds = Build.Make<CloudSpawner>("Clouds", t);
    clouds.spawnArea = new Vector2(20, 4);
    clouds.cloudPrefab = Build.Prefab(Build.Make<tk2dSprite>("Cloud").gameObject.AddComponent<CloudObject>().gameObject);
    MusicPlayer music = Build.Make<MusicPlayer>("Music", t);
    for (int i = 0; i < 4; i++)
      music.sources.Add(Build.Make<AudioSource>("Layer" + i, music.transform));
    // Four layers per music type, then the last boss's own.
    for (int i = 0; i < 9; i++)
      music.clips.Add(Build.Clip("Music" + i, 60));

    // Windows that pause the level until Escape: new customers first, then the tutorials and hints.
    NewCustomerModal card = Build.Make<NewCustomerModal>("NewCustomer", t);
    card.containerWindow = Build.Obj("Card", card.transform, false);
    card.labelName = Build.Text("Customer", card.containerWindow.transform);
    card.labelDescription = Build.Text("About", card.containerWindow.transform);
    card.sprite = Build.Make<tk2dSprite>("Portrait", card.containerWindow.transform);
    card.combo = Build.Make<KeyComboDisplay>("CardKeys", card.containerWindow.transform);
    card.combo.eventsEnabled = false;
    card.combo.keyPrefab = Key("CardKey");
    GameTutorial tutorial = Build.Make<GameTutorial>("Tutorial", t);
    tutorial.t1 = Hidden("Tutorial1", tutorial.transform, "TYPE THE ARROWS TO BAKE BREAD (ESCAPE)");
    tutorial.t2 = Hidden("Tutorial2", tutorial.transform, "BREAD BAKED WITH ITS COMBO IS SOLD TO CUSTOMERS (ESCAPE)");
    tutorial.t3 = Hidden("Tutorial3", tutorial.transform, "THE CUSTOMERS COME ONCE THE FIRE IS OUT (ESCAPE)");
    tutorial.t4 = Hidden("Tutorial4", tutorial.transform, "TYPE A CUSTOMER'S COMBO TO THROW A SKULL (ESCAPE)");
    Build.Make<TargetingTutorial>("TargetingTutorial", t).tut = Hidden("TargetingHint", t, "A / D CHANGE THE TARGET (ESCAPE)");
    Build.Make<SkullTutorial>("SkullTutorial", t).window = Hidden("SkullHint", t, "SPACE READIES A SPECIAL SKULL (ESCAPE)");
    Build.Make<FirstBossHint>("FirstBossHint", t).window = Hidden("BossHint", t, "A BOSS TAKES MANY SKULLS (ESCAPE)");

    // The results.
    UIGameOver over = Build.Make<UIGameOver>("GameOver", t);
    over.window = Build.Obj("Results", over.transform, false);
    Transform w = over.window.transform;
    over.headerLabel = Build.Text("Header", w);
    over.breadSoldLabel = Build.Text("BreadSold", w);
    over.breadTakenLabel = Build.Text("BreadTaken", w);
    over.moniesLabel = Build.Text("Monies", w);
    over.stars = new GameObject[3];
    for (int i = 0; i < 3; i++)
      over.stars[i] = Build.Text("Star" + (i + 1), w, "*").gameObject;
    over.perfectMedal = Build.Text("Medal", w, "PERFECT").gameObject;
    UINavigator next = Build.Button("Continue", w, over, "Continue");
    next.selectOnEnable = true;
    Build.Column(next, Build.Button("Retry", w, over, "Retry"), Build.Button("Exit", w, over, "Exit"));
    Build.Fill(root);
  }

  #region Prefabs

  /// <summary>
  /// A customer: moved by hand on the ground (the body only flies, and falls back fast, when knocked
  /// back or out), with its spawn number shown under its type's name.
  /// </summary>
  static GameObject Enemy(EnemyType type, GameObject drone)
  {
    GameObject go = Build.Obj("Enemy" + type);
    Rigidbody2D body = go.AddComponent<Rigidbody2D>();
    body.simulated = false;
    body.gravityScale = 3;
    Build.Add(go, typeof(tk2dSpriteAnimator));
    EnemyStats stats = go.AddComponent<EnemyStats>();
    stats.noBreadSprite = Hidden("NoBread", go.transform, "NO BREAD");
    stats.targetPoint = Point("TargetPoint", go.transform, 0, 0.5f);
    EnemyMovement move = type == EnemyType.BreadBot ? go.AddComponent<EnemyMovement_BreadBot>() : go.AddComponent<EnemyMovement>();
    move.groundPlane = Ground;
    move.bouncePower = 0.1f;
    if (move is EnemyMovement_BreadBot bot)
    {
      bot.dronePrefab = drone;
      bot.droneSpawn = Point("DroneSpawn", go.transform, 0, 1);
    }
    go.AddComponent<EnemyGuarder>();
    go.AddComponent<EnemyAnimation>().type = type;
    go.AddComponent<EnemyDebug>().labelIndex = Build.Text(type.ToString(), go.transform);
    Build.Make<EnemyHealth>("Health", go.transform);
    return Build.Prefab(go);
  }

  /// <summary>
  /// A boss named as the maps' BossPrefab; its animation comes before its logic, which plays clips in Start.
  /// </summary>
  static GameObject Boss<T>(EnemyType type, Action<T> set) where T : BossCommon
  {
    GameObject go = Build.Obj("Boss" + type);
    go.AddComponent<Rigidbody2D>().simulated = false;
    Build.Add(go, typeof(tk2dSpriteAnimator));
    BossStats stats = go.AddComponent<BossStats>();
    stats.targetPoint = Point("TargetPoint", go.transform, 0, 1);
    stats.deathSfx = "BossDeath";
    go.AddComponent<BossAnimation>();
    T logic = go.AddComponent<T>();
    set?.Invoke(logic);
    Build.Text("Boss", go.transform, type.ToString().ToUpper());
    Build.Make<EnemyHealth>("Health", go.transform);
    return Build.Prefab(go);
  }

  /// <summary>
  /// A minion thrown by a boss: it lands, then turns into a customer of its type.
  /// </summary>
  static GameObject Minion(string name, EnemyType type)
  {
    MinionSpawner minion = Build.Make<MinionSpawner>(name);
    minion.gameObject.AddComponent<Rigidbody2D>();
    minion.type = type;
    minion.delay = 1;
    return Build.Prefab(minion.gameObject);
  }

  /// <summary>
  /// An arrow key of a combo row, with a text mesh that Labels writes.
  /// </summary>
  static GameObject Key(string name)
  {
    KeySprite key = Build.Make<KeySprite>("Key");
    Build.Text(name, key.transform);
    key.unpressed = Build.Obj("Unpressed", key.transform);
    key.pressed = Build.Obj("Pressed", key.transform, false);
    return Build.Prefab(key.gameObject);
  }

  #endregion

  #region Helpers

  static Transform Point(string name, Transform parent, float x, float y)
  {
    Transform point = Build.Obj(name, parent).transform;
    point.localPosition = new Vector3(x, y);
    return point;
  }

  static GameObject Hidden(string name, Transform parent, string text)
  {
    GameObject go = Build.Text(name, parent, text).gameObject;
    go.SetActive(false);
    return go;
  }

  /// <summary>
  /// The host shows texts, not sprites: writes each arrow key's direction (in brackets once pressed) and
  /// each target frame's type into their text meshes.
  /// </summary>
  public class Labels : MonoBehaviour
  {
    void LateUpdate()
    {
      foreach (KeySprite key in GetComponentsInChildren<KeySprite>())
        key.GetComponentInChildren<tk2dTextMesh>().text = key.pressed.activeSelf ? "[" + key.direction + "]" : key.direction.ToString();
      foreach (EnemyTargetFrame frame in GetComponentsInChildren<EnemyTargetFrame>())
        frame.borderSelected.GetComponent<tk2dTextMesh>().text = frame.type.ToString();
    }
  }

  #endregion
}
