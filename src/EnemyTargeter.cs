/*
 * Keeps one target frame for each enemy type seen, using EnemyManager's list of active types.
 * Spawns add or revive frames. Deaths, despawns and skull spawns grey out frames whose type is no
 * longer active. Frames are never removed. Types seen before game start wait in a queue and get
 * frames on start. The player cycles through frames with the next and previous keys. UpdateTarget
 * keeps the index in range and raises onTargetSelected or onTargetLost.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyTargeter : MonoBehaviour
{
  public GameObject framePrefab;
  public Transform frameParent;
  public GameObject keyHints;

  private ContentOrganizer _organizer;
  private int _currentTarget;
  private bool _hasTarget;
  private EnemyType _targetType;
  private bool _gameStarted;
  private PlayerKeys _keys;
  private static EnemyTargeter _instance;

  private List<EnemyType> _types = new List<EnemyType>();
  private List<EnemyTargetFrame> _frames = new List<EnemyTargetFrame>();
  /// <summary>
  /// Types are held here until game start, so no frames exist before then.
  /// </summary>
  private Queue<EnemyType> _bakingQueue = new Queue<EnemyType>();

  public delegate void TargetEvent(EnemyType type);

  public delegate void TargetLostEvent();

  public static event TargetEvent onTargetSelected;
  public static event TargetLostEvent onTargetLost;

  /// <summary>
  /// Reads the most recently awakened instance and keeps the last selected type even after
  /// onTargetLost fires.
  /// </summary>
  public static EnemyType CurrentTarget
  {
    get { return _instance._targetType; }
  }

  private void OnEnable()
  {
    EnemyManager.onSpawned += OnSpawned;
    EnemyManager.onDespawned += OnDespawned;
    EnemyStats.onDead += OnEnemyDied;
    GameManager.onGameStart += OnGameStarted;
    BossStats.onDead += OnBossDied;
    SkullSpawner.onSpawned += OnSkullSpawned;
  }

  private void OnDisable()
  {
    EnemyManager.onSpawned -= OnSpawned;
    EnemyManager.onDespawned -= OnDespawned;
    EnemyStats.onDead -= OnEnemyDied;
    GameManager.onGameStart -= OnGameStarted;
    BossStats.onDead -= OnBossDied;
    SkullSpawner.onSpawned -= OnSkullSpawned;
  }

  private void OnGameStarted()
  {
    _gameStarted = true;

    while (_bakingQueue.Count > 0)
    {
      AddTarget(_bakingQueue.Dequeue());
    }

    _organizer.Sort();

    UpdateTarget();
  }

  private void Awake()
  {
    _instance = this;
    _organizer = frameParent.GetComponent<ContentOrganizer>();
    _keys = PlayerKeys.Create();

    keyHints.SetActive(false);
  }

  private void Update()
  {
    if (_keys.NextTarget.WasPressed)
    {
      _currentTarget++;

      // Moving forward past the last frame wraps to index 0.
      if (_currentTarget >= _frames.Count)
      {
        _currentTarget = 0;
      }

      UpdateTarget();
    }

    if (_keys.PreviousTarget.WasPressed)
    {
      // Going below zero is wrapped to the last frame inside UpdateTarget.
      _currentTarget--;

      UpdateTarget();
    }
  }

  private void OnSkullSpawned()
  {
    // A skull spawn reruns the despawn check, so frames for types that are no longer active are
    // greyed out.
    OnDespawned(false, 0);
  }

  //we got a new boy to wrangle
  private void OnSpawned(bool hasBread, int totalEnemies)
  {
    List<EnemyType> active = EnemyManager.Instance.GetActiveTypes();
    bool shouldSort = false;

    // Each type is added to _types only once, so repeated spawns of the same type reuse its first
    // frame.
    foreach (EnemyType type in active)
    {
      if (!_types.Contains(type))
      {
        _types.Add(type);

        if (_gameStarted)
        {
          AddTarget(type);
          shouldSort = true;
        }

        else
        {
          _bakingQueue.Enqueue(type);
        }
      }

      //fucko wucko, that boy's already here, get em back in the list
      else
      {
        // A returning type reactivates its existing frame instead of adding another one.
        foreach (EnemyTargetFrame frame in _frames)
        {
          if (frame.type == type)
          {
            frame.SetStatus(true);
            break;
          }
        }
      }
    }

    if (shouldSort)
    {
      _organizer.Sort();

      UpdateTarget();
    }
  }

  private void AddTarget(EnemyType type)
  {
    EnemyTargetFrame frame = Instantiate(framePrefab, frameParent).GetComponent<EnemyTargetFrame>();
    frame.type = type;
    _frames.Add(frame);
  }

  private void OnEnemyDied(EnemyType type, bool holdingBread, int monies, Vector3 position, bool breadWasStolen)
  {
    OnDespawned(false, 0);
  }

  private void OnBossDied()
  {
    OnDespawned(false, 0);
  }

  //~~~~~~~~ you're dead dude
  private void OnDespawned(bool hasBread, int totalEnemies)
  {
    List<EnemyType> active = EnemyManager.Instance.GetActiveTypes();

    for (int i = _frames.Count - 1; i >= 0; i--)
    {
      if (!active.Contains(_frames[i].type))
      {
        _frames[i].SetStatus(false);
      }
    }

    // Clearing this makes UpdateTarget raise onTargetSelected again, even when the selected type
    // has not changed.
    _hasTarget = false;

    UpdateTarget();
  }

  private void UpdateTarget()
  {
    keyHints.SetActive(_frames.Count > 1);

    // A -1 from PreviousTarget wraps to the last frame; with no frames it stays at -1 and the lost
    // branch runs.
    if (_currentTarget < 0)
    {
      _currentTarget = _frames.Count - 1;
    }

    // Clamps an index left too high, for example after frames changed, down to the last frame.
    while (_frames.Count > 0 && _currentTarget >= _frames.Count)
    {
      _currentTarget--;
    }

    foreach (EnemyTargetFrame frame in _frames)
    {
      frame.Deselect();
    }

    if (_frames.Count > 0 && _currentTarget < _frames.Count)
    {
      _frames[_currentTarget].Select();

      // The event fires only when a target is newly gained or changed, so repeated calls with the
      // same selection stay silent.
      if (!_hasTarget || _targetType != _frames[_currentTarget].type)
      {
        _hasTarget = true;
        // The sound plays only for a different type; reselecting the same type after losing it
        // fires the event without the sound.
        if (_targetType != _frames[_currentTarget].type)
        {
          _targetType = _frames[_currentTarget].type;
          AudioManager.PlaySFX("SelectTarget");
        }
        onTargetSelected?.Invoke(_frames[_currentTarget].type);        
      }
    }
    else
    {
      onTargetLost?.Invoke();
      _hasTarget = false;
    }
  }
}
