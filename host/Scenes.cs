/*
 * Registers one builder per scene name with SceneManager, and each builder makes that scene's
 * objects: a root from Root, the scene's script, buttons that call its methods by name, then
 * Build.Fill. Row and Column lay the buttons out and link them for navigation. The cutscene
 * builders pick their script from the scene name and set where each story goes next. The theater
 * list is keyed by the same watched flags that CutsceneCommon saves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The builders of the scenes the game loads by name: each makes the scene's objects, sets the fields
/// the scene sets, and gives the rest blank placeholders.
/// </summary>
public static class Scenes
{
  public static void Register()
  {
    SceneManager.Register("Splash", Splash);
    SceneManager.Register("ControlSetup", ControlSetup);
    SceneManager.Register("Title", Title);
    for (int i = 1; i <= 16; i++)
    {
      // The name is declared inside the loop so each lambda captures its own copy. Capturing i
      // instead would fail, because C# shares one for-loop variable across all iterations, so all
      // sixteen lambdas would build Cutscene17. The {i:00} format pads to two digits, so 1 gives
      // Cutscene01.
      string name = $"Cutscene{i:00}";
      SceneManager.Register(name, () => Cutscene(name));
    }
    MapScenes.Register();
    GameScene.Register();
  }

  /// <summary>
  /// The root of a scene, with the camera and window count that its scripts expect, and the palette
  /// applied to everything under it.
  /// </summary>
  public static GameObject Root(string name)
  {
    GameObject root = Build.Obj(name);
    root.AddComponent<Camera>();
    root.AddComponent<WindowManager>();
    root.AddComponent<PaletteSwapper>();
    return root;
  }

  static void Splash()
  {
    GameObject root = Root("Splash");
    root.AddComponent<SplashScreen>().cutscene = root.AddComponent<LoadCutscene>();
    Build.Fill(root);
  }

  static void ControlSetup()
  {
    GameObject root = Root("ControlSetup");
    FirstTimeControlSetup setup = root.AddComponent<FirstTimeControlSetup>();
    setup.cutscene = root.AddComponent<LoadCutscene>();
    setup.labelType = Build.Make<tk2dTextMesh>("Type", root.transform);
    UINavigator type = Build.Button("ControlType", root.transform, setup, "Save");
    type.selectOnEnable = true;
    UISelector selector = type.gameObject.AddComponent<UISelector>();
    selector.onLeft.Add(new EventDelegate(setup, "PreviousType"));
    selector.onRight.Add(new EventDelegate(setup, "NextType"));
    Build.Fill(root);
  }

  static void Cutscene(string name)
  {
    GameObject root = Root(name);
    // Substring(8) drops the eight letters of "Cutscene", so Cutscene02 looks up CutsceneStory02
    // in the same assembly as CutsceneCommon. The builder relies on each such type deriving from
    // CutsceneCommon for this cast.
    var cutscene = (CutsceneCommon)root.AddComponent(typeof(CutsceneCommon).Assembly.GetType("CutsceneStory" + name.Substring(8)));
    cutscene.buttonSkip = Build.Button("Skip", root.transform, cutscene, "Skip");
    cutscene.buttonContinue = Build.Button("Continue", root.transform, cutscene, "Continue");
    cutscene.buttonContinue.selectOnEnable = true;
    Build.Row(cutscene.buttonSkip, cutscene.buttonContinue);
    if (cutscene is CutsceneStory02 story)
    {
      // The mob that the lad knocks into the air: each enemy with its own body, still until it is hit.
      story.mob2Parent = Build.Obj("Mob", root.transform).transform;
      story.enemy1 = Build.Make<tk2dSprite>("Enemy1", story.mob2Parent);
      story.enemy2 = Build.Make<tk2dSprite>("Enemy2", story.mob2Parent);
      story.enemy3 = Build.Make<tk2dSprite>("Enemy3", story.mob2Parent);
      story.mobRigidbodies = Array.ConvertAll(new[] { story.enemy1, story.enemy2, story.enemy3 }, enemy =>
      {
        Rigidbody2D body = enemy.gameObject.AddComponent<Rigidbody2D>();
        body.simulated = false;
        return body;
      });
    }
    // Cutscene01 goes to the title, and the ones played before a level (03, 06, 09, 12, 15) go to
    // Game. Every other cutscene keeps the class default, MapLoader.
    if (name == "Cutscene01")
      cutscene.nextScene = "Title";
    else if (Array.IndexOf(new[] { "Cutscene03", "Cutscene06", "Cutscene09", "Cutscene12", "Cutscene15" }, name) >= 0)
      cutscene.nextScene = "Game";
    Build.Fill(root);
  }

  static void Title()
  {
    GameObject root = Root("Title");
    UITitle title = root.AddComponent<UITitle>();
    Transform t = root.transform;
    title.startButton = Build.Button("Start", t, title, "StartGame");
    title.startButton.selectOnEnable = true;
    title.earlyAccessButton = Build.Button("EarlyAccess", t, title, "UnlockEarlyAccessContent");
    // The chosen baker stands by the menu; the Old Man is not shown.
    Build.Make<tk2dSpriteAnimator>("Baker", t).gameObject.AddComponent<BakerCharacter>().title = true;
    Build.Column(title.startButton, Build.Button("Settings", t, title, "Settings"), Build.Button("Theater", t, title, "ShowTheater"),
      title.earlyAccessButton, Build.Button("Quit", t, title, "Quit"));
    // Column linked each button's navDown to the next one, so two steps down from Start is
    // Theater. The alternate links let navigation pass between Theater and Quit, skipping the
    // EarlyAccess button that sits between them.
    UINavigator theaterButton = title.startButton.navDown.navDown, quit = title.earlyAccessButton.navDown;
    theaterButton.altNavDown = quit;
    quit.altNavUp = theaterButton;

    // Settings: the palette list, one level up.
    UISettings settings = Build.Make<UISettings>("SettingsPanel", t, false);
    title.settings = settings.gameObject;
    UIPaletteList palettes = Build.Make<UIPaletteList>("Palettes", settings.transform, false);
    UINavigator open = Build.Button("PaletteList", settings.transform, palettes, "Show", 1);
    open.selectOnEnable = true;
    palettes.listParent = Build.Obj("List", palettes.transform).transform;
    var items = new List<UINavigator>();
    // There is one item per slot of a page, itemsPerPage in all. Each label is the first text mesh
    // under its button, with inactive ones included in the search.
    for (int i = 0; i < palettes.itemsPerPage; i++)
    {
      UIPaletteItem item = Build.Make<UIPaletteItem>("Palette" + (i + 1), palettes.listParent);
      item.nav = Build.Button("Palette" + (i + 1), item.transform, item, "SelectPalette", 2);
      item.label = item.nav.GetComponentsInChildren<tk2dTextMesh>(true)[0];
      items.Add(item.nav);
    }
    Build.Column(items.ToArray());

    // Early-access unlocks, shown once claimed.
    title.earlyAccessUnlocks = Build.Obj("EarlyAccessUnlocks", t, false);
    Build.Button("Close", title.earlyAccessUnlocks.transform, title, "HideEarlyAccessContent", 1).selectOnEnable = true;

    // Theater: one button a watched cutscene, three a page.
    UITheater theater = Build.Make<UITheater>("TheaterWindow", t, false);
    title.theaterWindow = theater.gameObject;
    theater.list = Build.Obj("List", theater.transform);
    var buttons = new List<UINavigator>();
    for (int i = 0; i < 3; i++)
    {
      TheaterButton button = MapScenes.Item<TheaterButton>("Cutscene" + (i + 1), theater.list.transform, "Clicked", 1);
      UISelector pages = button.gameObject.AddComponent<UISelector>();
      pages.level = 1;
      pages.onLeft.Add(new EventDelegate(theater, "PreviousPage"));
      pages.onRight.Add(new EventDelegate(theater, "NextPage"));
      button.label = Build.Text("Story", button.transform);
      buttons.Add(button.GetComponent<UINavigator>());
    }
    buttons[0].selectOnEnable = true;
    // Back is added after the three story buttons, so Column links it last.
    buttons.Add(Build.Button("Back", theater.transform, title, "HideTheater", 1));
    Build.Column(buttons.ToArray());
    // Each tag matches the key that CutsceneCommon.Skip saves as "watched_" plus the active
    // scene's name, so this list and the saved flags use the same naming.
    for (int i = 1; i <= 16; i++)
      theater.cutscenes.Add(new TheaterItem { Name = "Story " + i, Scene = $"Cutscene{i:00}", Tag = $"watched_Cutscene{i:00}" });
    Build.Fill(root);
  }
}
