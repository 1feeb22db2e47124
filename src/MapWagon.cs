using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using InControl;

/// <summary>
/// Controlling behaviour for the map selection screen's wagon object.
/// Moves the wagon around the various maps and pops menus and intro cutscenes. 
/// </summary>
public class MapWagon : MonoBehaviour
{
  /// <summary>
  /// A list of selectable map buttons.
  /// </summary>
  public List<MapLevelButton> levelList;

  /// <summary>
  /// The menu navigator for the top menu, for when the player selects it on the map screen.
  /// </summary>
  public UINavigator menuNav;

  /// <summary>
  /// An animator for the "Move Up" direction prompt. 
  /// </summary>
  public tk2dSpriteAnimator moveUp;

  /// <summary>
  /// An animator for the "Move Down" direction prompt. 
  /// </summary>
  public tk2dSpriteAnimator moveDown;

  /// <summary>
  /// An animator for the "Move Left" direction prompt. 
  /// </summary>
  public tk2dSpriteAnimator moveLeft;

  /// <summary>
  /// An animator for the "Move Right" direction prompt. 
  /// </summary>
  public tk2dSpriteAnimator moveRight;

  /// <summary>
  /// A set of InControl controller input keys. 
  /// </summary>
  private UIKeys _keys;

  /// <summary>
  /// Speed at which to move between maps. 
  /// </summary>
  public float speed = 1f;

  /// <summary>
  /// The currently selected map.
  /// </summary>
  private int _mapIndex;

  /// <summary>
  /// A counter for how long the wagon has moved for. Compared against the speed to determine when the movement is complete.
  /// </summary>
  private float _moveTime;

  /// <summary>
  /// An animator object for the wagon. 
  /// </summary>
  private tk2dSpriteAnimator _animator;

  /// <summary>
  /// The path between maps the wagon is currently moving along. 
  /// </summary>
  private MapSpline _spline;

  /// <summary>
  /// Special variables for handling the movement of the wagon. 
  /// </summary>
  private List<MapPathItem> _movePath = new List<MapPathItem>();

  /// <summary>
  /// A transform component variable for efficient movement. 
  /// </summary>
  private Transform _t;

  /// <summary>
  /// Flag for when the player is navigating the topmenu.
  /// </summary>
  private bool _navigatingMenus;

  /// <summary>
  /// Flag to cause a delay for a single frame, allowing controller inputs to catch up before resuming map input.
  /// </summary>
  private bool _waitAFrame;

  /// <summary>
  /// A shortcut for the current map. 
  /// </summary>
  private MapLevelButton CurrentMap
  {
    get
    {
      return levelList[_mapIndex];
    }
  }

  /// <summary>
  /// A delegate type for responding to wagon-related events.
  /// </summary>
  /// <param name="mapID">The ID of the map this event relates to.</param>
  public delegate void WagonEvent(int mapID);

  /// <summary>
  /// A delegate type for responding to wagon moving events.
  /// </summary>
  public delegate void WagonMoveEvent();

  /// <summary>
  /// Event fires when the wagon begins to move to another space.
  /// </summary>
  public static event WagonMoveEvent onTheMove;

  /// <summary>
  /// Event fires when the wagon is moved to a map. 
  /// </summary>
  public static event WagonEvent onMapSelected;

  /// <summary>
  /// Event fires when a map is successfully unlocked.
  /// </summary>
  public static event WagonEvent onMapUnlocked;

  /// <summary>
  /// Event fires when an unlock attempt is attempted. 
  /// </summary>
  public static event WagonEvent onMapUnlockAttempt;

  private void OnEnable()
  {
    MapLevelButton.onSelected += MoveDirectlyTo;
    WindowManager.onWindow += OnWindow;
  }

  private void OnDisable()
  {
    MapLevelButton.onSelected -= MoveDirectlyTo;
    WindowManager.onWindow -= OnWindow;
  }

  /// <summary>
  /// Unity's Start(), but as an IEnumerator so we can make it wait to display directions.
  /// </summary>
  private IEnumerator Start()
  {
    _t = transform;
    _animator = GetComponentInChildren<tk2dSpriteAnimator>();
    _keys = UIKeys.Create();

    // A saved ID of -1 or one not in levelList resolves to index 0, so _mapIndex is never negative
    // here and the branch below always runs.
    _mapIndex = GetIndex(SD.Load<int>("selectedMap", SteamManager.Username, -1));

    if (_mapIndex > -1)
    {
      // Setting _moveTime equal to speed marks the wagon as already arrived, so Update skips the
      // movement branch on the first frame.
      _moveTime = speed;
      _t.position = levelList[_mapIndex].transform.position;
      
      //Let's be sure informational events fire on load for anything that depends on them.
      onMapSelected?.Invoke(CurrentMap.mapID);
    }

    //Let's give Unity a frame to initialize buttons before we do a first check on showing our inputs.
    yield return new WaitForEndOfFrame();

    UpdateDirections();
  }

  /// <summary>
  /// Unity's Update(), but with the inclusion of guards for making sure the game isn't paused or something silly.
  /// Handles all the fun generic stuff for moving the wagon and launching various ancillary views.
  /// </summary>
  private void Update()
  {
    if (TimeManager.isPaused || WindowManager.Instance.Windows >0 || LoadManager.Instance && LoadManager.Instance.isLoading)
    {
      return;
    }

    //The wagon is moving, so handle the transition; else, it has stopped, and we can check for controller inputs.
    if (_moveTime < speed)
    {
      // The spline position is sampled at _moveTime / speed, which can pass 1 on the last frame;
      // for example speed 1 and a 0.02s step from 0.99 gives 1.01.
      _moveTime += Time.deltaTime;

      //Turn the inker to face left or right depending on the direction we're moving.
      _animator.Sprite.FlipX = CurrentMap.transform.position.x < _t.position.x;

      //Interpolate the wagon along the spiline's path.
      _t.position = _spline.Path.ToWorldPosition(_spline.Path.Interpolate(_moveTime / speed));

      //A little hopping animation works well here.
      _animator.Play("WagonMove");

      //When the movement is over, let the game know, and check if the path is fully traveled.
      if (_moveTime >= speed)
      {
        AudioManager.PlaySFX("Hover");

        // Events and prompt updates only fire at the end of the whole path, not at each
        // intermediate stop of a multi-step move.
        if (_movePath.Count == 0)
        {
          onMapSelected?.Invoke(CurrentMap.mapID);
          UpdateDirections();
        }
      }
    }

    //The wagon is stopped at a map, so this is where we check for inputs.
    else
    {
      _animator.Play("WagonIdle");

      //Let's be sure not to fire inputs right after ending top menu navigation: causes input fall-throughs.
      if (_waitAFrame)
      {
        _waitAFrame = false;
        return;
      }

      //If we have a path to move the cart along with a traveled spline, we keep moving and disallow other inputs.
      if (_movePath.Count > 0)
      {
        // The path is consumed from the end because GetPathToMap appends steps on the way back out
        // of its recursion, leaving the first step last.
        MapPathItem shift = _movePath[_movePath.Count - 1];

        // The step is only removed if the move started; a step that MoveTo refuses stays in the
        // list and is retried every frame.
        if (MoveTo(shift.level, shift.spline, shift.flip))
        {
          _movePath.RemoveAt(_movePath.Count - 1);
        }
      }

      //If we're not hotsterting into the top menu, then we allow other inputs. Return to main menu is considered a top menu action and therefore gets guarded.
      else if (!_navigatingMenus)
      {
        //Start level
        if (_keys.Confirm.WasPressed)
        {
          // Locked maps raise an unlock attempt instead of starting, and unlocking is left to
          // whatever handles that event through UnlockLevel.
          if (CurrentMap.isLocked)
          {
            onMapUnlockAttempt?.Invoke(CurrentMap.mapID);
          }
          else
          {
            StartLevel();
          }
        }

        //Move Right
        if (_keys.NavRight.WasPressed)
        {
          //Moving to the next direction is dependendent on whether the node has an attached map or is meant to go to a zone.
          if (CurrentMap.right)
          {
            MoveTo(CurrentMap.right, CurrentMap.right.splineRight, CurrentMap.right.flipRight);
          }
          else if (CurrentMap.zoneRight > -1 && CurrentMap.Rating > 0)
          {
            SD.Save<int>("currentZone", CurrentMap.zoneRight, SteamManager.Username);
            // The selected map is saved before the load so the MapLoader scene opens on the first
            // map of the new zone.
            SD.Save<int>("selectedMap", MapManager.Instance.GetFirstInZone((Zone) CurrentMap.zoneRight).ID, SteamManager.Username);

            if (LoadManager.Instance)
            {
              LoadManager.Instance.LoadScene("MapLoader");
            }

            else
            {
              SceneManager.LoadScene("MapLoader");
            }
          }
        }

        //Move Left
        if (_keys.NavLeft.WasPressed)
        {
          if (CurrentMap.left)
          {
            MoveTo(CurrentMap.left, CurrentMap.left.splineLeft, CurrentMap.left.flipLeft);
          }
          else if (CurrentMap.zoneLeft > -1)
          {
            SD.Save<int>("currentZone", CurrentMap.zoneLeft, SteamManager.Username);
            // Moving left into a zone lands on that zone's last map, so the wagon arrives at the
            // edge it came from.
            SD.Save<int>("selectedMap", MapManager.Instance.GetLastInZone((Zone) CurrentMap.zoneLeft).ID, SteamManager.Username);

            if (LoadManager.Instance)
            {
              LoadManager.Instance.LoadScene("MapLoader");
            }

            else
            {
              SceneManager.LoadScene("MapLoader");
            }
          }
        }
        
        //Move Up
        if (_keys.NavUp.WasPressed)
        {
          // Up with no playable map above falls through to the top menu, which makes the top menu
          // reachable by pressing up.
          if (CurrentMap.up && CurrentMap.up.isPlayable)
          {
            MoveTo(CurrentMap.up, CurrentMap.up.splineUp, CurrentMap.up.flipUp);
          }

          else
          {
            _navigatingMenus = true;
            menuNav.Select();
          }
        }

        //Open top menu
        if (_keys.AccessTopMenu.WasPressed)
        {
          _navigatingMenus = true;
          menuNav.Select();
        }

        //Move down
        if (_keys.NavDown.WasPressed && CurrentMap.down)
        {
          MoveTo(CurrentMap.down, CurrentMap.down.splineDown, CurrentMap.down.flipDown);
        }
      }
    }
  }

  /// <summary>
  /// Lets the map screen know that we're no longer navigating menus, and should therefore allow control of the wagon.
  /// </summary>
  public void EndMenuNavigation()
  {
    // The one-frame wait keeps the confirm or direction press that closed the menu from also
    // acting on the map.
    _waitAFrame = true;
    _navigatingMenus = false;
  }

  /// <summary>
  /// Chop chop, down the tree we go! Attempts to unlock the current map, assuming it's truly locked and the player has
  /// enough teabags to interact with the unlock gate.
  /// </summary>
  /// <returns>True if the map is successfully unlock, else false.</returns>
  public bool UnlockLevel()
  {
    Map map = MapManager.Instance.Get(CurrentMap.mapID);

    // The unlock needs enough teabags; a missing map entry is treated the same as not enough and
    // plays the error sound.
    if (map != null && UserManager.Teabags() >= map.Teabags)
    {
      map.Unlock();
      CurrentMap.isLocked = false;
      AudioManager.PlaySFX("Unlock");
      // onMapSelected fires before onMapUnlocked so listeners see the map as selected again in its
      // unlocked state.
      onMapSelected?.Invoke(CurrentMap.mapID);
      onMapUnlocked?.Invoke(CurrentMap.mapID);
      return true;
    }

    else
    {
      AudioManager.PlaySFX("Error1");
      return false;
    }
  }

  /// <summary>
  /// Saves the current map selection to the save data. 
  /// </summary>
  public void SaveSelection()
  {
    SD.Save<int>("selectedMap", CurrentMap.mapID, SteamManager.Username);
  }

  /// <summary>
  /// When a map is successfully selected, this is the method which handles shuffling the player off to a cutscene or playing level. 
  /// </summary> 
  public void StartLevel()
  { 
    // The selection is saved first, so a cutscene that loads instead of the game still leaves this
    // map selected.
    SaveSelection();

    if (!CheckCutscenes())
    {
      if (LoadManager.Instance)
      {
        LoadManager.Instance.LoadScene("Game");
      }

      else
      {
        SceneManager.LoadScene("Game");
      }
    }
  }

  /// <summary>
  /// Returns whether or not the current selection has an intro cutscene, if so the player is shuffled off to that scene.
  /// </summary>
  /// <returns>True if the map has a unique cutscene introduction, else false.</returns>
  private bool CheckCutscenes()
  {
    string scene = "";

    if (CurrentMap.mapID == 9 && !SD.Load<bool>("watched_Cutscene03", SteamManager.Username, false))
    {
      scene = "Cutscene03";
    }

    else if (CurrentMap.mapID == 21 && !SD.Load<bool>("watched_Cutscene06", SteamManager.Username, false))
    {
      scene = "Cutscene06";
    }

    else if (CurrentMap.mapID == 33 && !SD.Load<bool>("watched_Cutscene09", SteamManager.Username, false))
    {
      scene = "Cutscene09";
    }

    else if (CurrentMap.mapID == 45 && !SD.Load<bool>("watched_Cutscene12", SteamManager.Username, false))
    {
      scene = "Cutscene12";
    }

    else if (CurrentMap.mapID == 57 && !SD.Load<bool>("watched_Cutscene15", SteamManager.Username, false))
    {
      scene = "Cutscene15";
    }

    // Without a LoadManager no cutscene is loaded and false is returned, so StartLevel goes
    // straight to the Game scene.
    if (LoadManager.Instance && scene.Length > 0)
    {
      LoadManager.Instance.LoadScene(scene);
      return true;
    }

    return false;
  }

  /// <summary>
  /// Handles the updates and events for moving to a new location on the map. 
  /// </summary>
  /// <param name="map">The map button to travel to.</param>
  /// <param name="spline">The spline path to travel along to get there.</param>
  /// <param name="flip">Whether the spline should be travelled in reverse.</param>
  /// <returns>True if a move was initialized, else false.</returns>
  private bool MoveTo(MapLevelButton map, MapSpline spline, bool flip)
  {
    // A move needs both ends and a spline, and the target must be playable; otherwise nothing
    // changes and false is returned.
    if (map && spline && map.isPlayable)
    {
      // All prompts are hidden while moving and only shown again by UpdateDirections once the
      // whole path is finished.
      moveUp.gameObject.SetActive(false);
      moveDown.gameObject.SetActive(false);
      moveLeft.gameObject.SetActive(false);
      moveRight.gameObject.SetActive(false);

      // GetIndex returns 0 for a button missing from levelList, which would point CurrentMap at
      // the first entry.
      _mapIndex = GetIndex(map);
      _moveTime = 0f;
      _spline = spline;
      _spline.Flip = flip;

      onTheMove?.Invoke();
      return true;
    }

    return false;
  }

  /// <summary>
  /// Attempts to immediately jump the wagon to a new map, if allowed, by tracing back a path.
  /// </summary>
  /// <param name="map">The map to move directly to.</param>
  private void MoveDirectlyTo(MapLevelButton map)
  {
    // Jumps are only taken while the wagon is stopped, so a click during a move is ignored rather
    // than queued.
    if (_moveTime >= speed && map.isPlayable)
    {
      GetPathToMap(map.mapID, CurrentMap, new List<int>());
    }
  }

  /// <summary>
  /// Attempts to get a path of maps and splines to travel along to reach the indicated map.
  /// </summary>
  /// <param name="wantedID">The ID of the map we want to reach.</param>
  /// <param name="currentMap">What map we're checking.</param>
  /// <param name="checkedNodes">The IDs of the maps already visited during this search.</param>
  /// <returns>True if the given path will lead us to the right map.</returns>
  private bool GetPathToMap(int wantedID, MapLevelButton currentMap, List<int> checkedNodes)
  {
    //If we've found the right jank button, return true so that the ID check passes and the path tracing continues.
    // Only playable maps are searched, as MoveTo refuses the others.
    if (currentMap && currentMap.isPlayable && !checkedNodes.Contains(currentMap.mapID))
    {
      // Each map ID is marked before its neighbours are searched, which stops the depth-first
      // search from looping on cycles in the map graph.
      checkedNodes.Add(currentMap.mapID);

      if (currentMap.mapID == wantedID)
      {
        return true;
      }

      // Neighbours are tried in the order left, right, up, down; the first branch that reaches the
      // target wins, so the path is not always the shortest.
      if (GetPathToMap(wantedID, currentMap.left, checkedNodes))
      {
        // Steps are added after the recursive call returns, so the step nearest the target is
        // added first and the first step from here ends up last.
        _movePath.Add(new MapPathItem(currentMap.left, currentMap.left.splineLeft, currentMap.left.flipLeft));
        return true;
      }

      if (GetPathToMap(wantedID, currentMap.right, checkedNodes))
      {
        _movePath.Add(new MapPathItem(currentMap.right, currentMap.right.splineRight, currentMap.right.flipRight));
        return true;
      }

      if (GetPathToMap(wantedID, currentMap.up, checkedNodes))
      {
        _movePath.Add(new MapPathItem(currentMap.up, currentMap.up.splineUp, currentMap.up.flipUp));
        return true;
      }

      if (GetPathToMap(wantedID, currentMap.down, checkedNodes))
      {
        _movePath.Add(new MapPathItem(currentMap.down, currentMap.down.splineDown, currentMap.down.flipDown));
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// Fetch the list index of a given map.
  /// </summary>
  /// <param name="map">The map to get the index of.</param>
  /// <returns>The index of the given map in the local level list, else 0 if none was found.</returns>
  private int GetIndex(MapLevelButton map)
  {
    for (int i = 0; i < levelList.Count; i++)
    {
      if (levelList[i] == map)
      {
        return i;
      }
    }

    return 0;
  }

  /// <summary>
  /// Fetch the list index of a given map ID.
  /// </summary>
  /// <param name="mapID">The map we want to get the index of.</param>
  /// <returns>The index of the given map ID in the local level list, else 0 if none was found.</returns>
  private int GetIndex(int mapID)
  {
    for (int i = 0; i < levelList.Count; i++)
    {
      if (levelList[i].mapID == mapID)
      {
        return i;
      }
    }

    return 0;
  }

  /// <summary>
  /// Updates which directions are valid for control prompts, based on what the current map requires..
  /// </summary>
  private void UpdateDirections()
  {
    moveUp.gameObject.SetActive(CurrentMap.up && CurrentMap.up.isPlayable);
    moveDown.gameObject.SetActive(CurrentMap.down && CurrentMap.down.isPlayable);
    // Left shows for any linked zone, while right also needs a rating of at least 1, as the right
    // input does.
    moveLeft.gameObject.SetActive(CurrentMap.left && CurrentMap.left.isPlayable || CurrentMap.zoneLeft > -1);
    moveRight.gameObject.SetActive(CurrentMap.right && CurrentMap.right.isPlayable || CurrentMap.zoneRight > -1 && CurrentMap.Rating >=1);
    // Restarting every prompt from frame 0 keeps their animations in step, including hidden ones.
    moveUp.PlayFromFrame(0);
    moveDown.PlayFromFrame(0);
    moveLeft.PlayFromFrame(0);
    moveRight.PlayFromFrame(0);
  }

  /// <summary>
  /// Responds to changes in the number of open windows. Currently does nothing.
  /// </summary>
  /// <param name="windows">How it many active windows tho.</param>
  private void OnWindow(int windows)
  {
  }
}
