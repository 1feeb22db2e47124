/*
 * Runs the enemy wave for the current map. On pre-start it copies the map's spawn schedule, spawns
 * any boss and starts a repeating Tick that spawns scheduled enemies, moves a clock sprite and
 * reports progress. Spawned objects are tracked in one list, with bosses and boss mobs also kept
 * in a second list. Remove raises onAllDead once the schedule is spent and nothing remains. Player
 * combo input is checked against the targeted enemy's key sequence.
 */
using System.Collections.Generic;
using UnityEngine;
using tk2dRuntime.TileMap;

public class EnemyManager : MonoBehaviour
{
    // PUBLIC MEMBERS

    public delegate void EnemySpawnEvent(bool hasBread, int totalEnemies);
    public delegate void EnemyEvent(int totalEnemies, bool isBossDead);
    public delegate void ComboStartEvent(Enemy enemy);
    public delegate void ComboProgressEvent(List<ComboKey> activeCombo);
    public delegate void ComboResultEvent(bool success, EnemyType enemyType);
    public delegate void TickEvent(float progress);

    public static event EnemySpawnEvent onSpawned;
    public static event EnemySpawnEvent onDespawned;
    public static event EnemyEvent onAllDead;
    public static event ComboStartEvent onComboStarted;
    public static event ComboProgressEvent onComboProgress;
    public static event ComboResultEvent onComboResult;
    public static event TickEvent onTick;

    public Transform spawnPoint;
    public Transform endPoint;
    public TextAsset database;
    public List<GameObject> enemyPrefabs;
    public tk2dSprite clock;
    public Transform bossSpawnPoint;
    public List<GameObject> bossPrefabs;

    public float spawnTick = 1f;
    public float bossDeathMultiplier = 3f;

    /// Accessors

    public static EnemyManager Instance { get; private set; }
    public int SpawnCount { get; private set; }
    public List<GameObject> SpawnList { get { return _spawnList; } }
    public List<Enemy> Enemies { get { return _database.Enemies; } }
    /// <summary>
    /// True only while a boss object exists and its BossStats reports it alive, so maps without a
    /// boss give false.
    /// </summary>
    public bool BossStatus
    {
        get
        {
            if (_boss)
            {
                return _boss.GetComponent<BossStats>().isAlive;
            }
            return false;
        }
    }

    // PRIVATE MEMBERS

    private EnemyDatabase _database;
    private List<EnemySpawn> _spawnOrder = new List<EnemySpawn>();
    private List<GameObject> _spawnList = new List<GameObject>();
    private List<GameObject> _bossList = new List<GameObject>();
    /// <summary>
    /// Time built up since the last scheduled spawn. Each spawn subtracts the Tick it used.
    /// </summary>
    private float _tock;
    private int _spawnIndex = 0;
    /// <summary>
    /// Total elapsed schedule time. Divided by _totalTicks, it gives the 0-to-1 progress used by
    /// the clock and onTick.
    /// </summary>
    private float _tick;
    private float _totalTicks;
    private int _exitSort = 4;
    private Enemy _comboTarget;
    private GameObject _boss;
    /// <summary>
    /// Counts ticks after the schedule ends during which only boss-list objects remain.
    /// </summary>
    private int _bossTicks;

    // METHODS

    void OnEnable()
    {
        PlayerInput.onComboUpdate += CheckCombo;
        GameManager.onPreStart += Startup;
        GameManager.onGameOver += OnGameOver;
        EnemyTargeter.onTargetSelected += OnTargetAcquired;
        EnemyTargeter.onTargetLost += OnTargetLost;
        BossStats.onDead += OnBossDead;
    }

    void OnDisable()
    {
        PlayerInput.onComboUpdate -= CheckCombo;
        GameManager.onPreStart -= Startup;
        GameManager.onGameOver -= OnGameOver;
        EnemyTargeter.onTargetSelected -= OnTargetAcquired;
        EnemyTargeter.onTargetLost -= OnTargetLost;
        BossStats.onDead -= OnBossDead;
    }

    void Awake()
    {
        Instance = this;
        _database = EnemyDatabase.Load(database);
    }

    // Updates

    void Startup()
    {
        Map map = MapManager.Instance.CurrentMap;
        if (map != null)
        {
            spawnTick = map.SpawnTick;
            // Works on a new list built from the map's schedule. SpawnCount is the number of
            // scheduled entries and does not include the boss.
            _spawnOrder = new List<EnemySpawn>(map.SpawnOrder);
            SpawnCount = _spawnOrder.Count;
            foreach (EnemySpawn e in _spawnOrder)
            {
                _totalTicks += e.Tick;
            }

            // The boss prefab is chosen by matching its name to map.BossPrefab. It joins both
            // lists before any scheduled spawn, so searches in spawn order reach it first while it
            // is alive.
            if (map.BossPrefab != null && map.BossPrefab.Length > 0)
            { 
                foreach (GameObject prefab in bossPrefabs)
                {
                    if (prefab.name.Equals(map.BossPrefab))
                    {
                        _boss = Instantiate(prefab, bossSpawnPoint.position, Quaternion.identity);
                        _spawnList.Add(_boss); 
                        _bossList.Add(_boss);
                        onSpawned?.Invoke(false, _spawnList.Count);
                        break;
                    }
                }
            }

            UpdateClock();

            // The first Tick fires spawnTick seconds after start, then again every spawnTick
            // seconds.
            InvokeRepeating("Tick", spawnTick, spawnTick);
        }
        else
        {
            Debug.LogError("[EnemyManager] Failed to load map");
        }
    }

    void OnGameOver(bool success, int rating, int breadSold, int breadTaken, int totalEnemies, int monies)
    {
        CancelInvoke("Tick");
    }

    /// <summary>
    /// At most one enemy spawns per Tick. Example with spawnTick 1 and entry Ticks 2 then 3: the
    /// first enemy spawns on tick 2, leaving _tock at 0. The second spawns on tick 5, and onTick
    /// then reports 5/5 = 1.
    /// </summary>
    void Tick()
    {
        _tick += spawnTick;
        _tock += spawnTick;
        UpdateClock();

        if (_spawnIndex < _spawnOrder.Count)
        {
            if (_spawnOrder[_spawnIndex].Tick <= _tock)
            {
                SpawnEnemy(Get(_spawnOrder[_spawnIndex].Type), spawnPoint.position, false);
                _tock -= _spawnOrder[_spawnIndex].Tick;
                _spawnIndex++;
            }
        }
        else
        {
            // Once the schedule is spent and only boss-list objects remain, each such tick is
            // counted. From the tenth one on, a living boss makes onAllDead fire with isBossDead
            // false on every such tick.
            if (_boss)
            {
                if (_spawnList.Count == _bossList.Count)
                {
                    _bossTicks++;

                    if (_bossTicks >= 10)
                    {
                        if (_boss.GetComponent<BossStats>().isAlive)
                        {
                            onAllDead?.Invoke(_spawnOrder.Count, false);
                        }
                    }
                }
            }
        }

        onTick?.Invoke(_tick / _totalTicks);
    }

    void UpdateClock()
    {
        // Mathf.Lerp clamps progress to 0..1, so the frame index runs from 0 to 8. Progress 0.5
        // selects "clock/4".
        clock.SetSprite("clock/" + Mathf.FloorToInt(Mathf.Lerp(0, 8, _tick / _totalTicks)));
    }

    // Enemy

    public Enemy Get(int ID)
    {
        // Returns a new Enemy built from the first record with this ID rather than the database
        // entry itself, or null when none matches.
        foreach (Enemy e in _database.Enemies)
        {
            if (e.ID == ID) { return new Enemy(e); }
        }
        return null;
    }

    public Enemy Get(EnemyType type)
    {
        foreach (Enemy e in _database.Enemies)
        {
            if (e.Type == type) { return new Enemy(e); }
        }
        return null;
    }

    public List<EnemyMovement> GetAllEnemies()
    {
        // Collects the movement of each tracked object that has an EnemyCommon whose stats report
        // it alive, in spawn order.
        List<EnemyMovement> movers = new List<EnemyMovement>();
        foreach (GameObject g in _spawnList)
        {
            EnemyCommon e = g.GetComponent<EnemyCommon>();
            if (e)
            {
                if (e.Stats.isAlive)
                {
                    movers.Add(e.Movement);
                }
            }
        }
        return movers;
    }

    public List<EnemyMovement> GetEnemies(EnemyType type)
    {
        List<EnemyMovement> movers = new List<EnemyMovement>();
        foreach (GameObject g in _spawnList)
        {
            EnemyCommon e = g.GetComponent<EnemyCommon>();
            if (e)
            {
                if (e.Stats.isAlive && e.Stats.Type == type)
                {
                    movers.Add(e.Movement);
                }
            }
        }
        return movers;
    }

    /// <summary>
    /// Copies the record's ID, PocketChange, PayoutMonies, health and traits onto the new object's
    /// stats, and sets its movement between spawnPoint and endPoint on the x axis. Tick calls this
    /// before advancing _spawnIndex, so the first scheduled enemy's label reads 1.
    /// </summary>
    public void SpawnEnemy(GameObject prefab, Enemy enemy, Vector3 position, bool bossMob)
    {
        GameObject tmpObject = Instantiate(prefab, position, Quaternion.identity);
        EnemyCommon ec = tmpObject.GetComponent<EnemyCommon>();
        ec.Stats.ID = enemy.ID;
        ec.Stats.PocketChange = enemy.PocketChange;
        ec.Stats.PayoutMonies = enemy.PayoutMonies;
        ec.Stats.CurrentHealth = enemy.Health;
        ec.Stats.MaxHealth = enemy.Health;

        foreach (TraitType t in enemy.Traits)
        {
            ec.Stats.traits.Add(t);
        }

        ec.Movement.speed = enemy.Speed;
        ec.Movement.endPoint = endPoint.position.x;
        ec.Movement.SpawnPoint = spawnPoint.position.x;
        ec.DBug.labelIndex.text = (_spawnIndex + 1).ToString();

        _spawnList.Add(tmpObject);
        // Boss mobs also join _bossList, so Tick's boss wait treats them like the boss itself.
        if (bossMob)
        {
            _bossList.Add(tmpObject);
        }
        onSpawned?.Invoke(false, _spawnList.Count);
    }

    /// <summary>
    /// Spawns once for each prefab named "Enemy" plus the type, for example "EnemySkelli". If no
    /// prefab matches, nothing spawns and no event fires.
    /// </summary>
    public void SpawnEnemy(Enemy enemy, Vector3 position, bool bossMob)
    {
        foreach (GameObject prefab in enemyPrefabs)
        {
            if (prefab.name.Equals("Enemy" + enemy.Type.ToString()))
            {
                SpawnEnemy(prefab, enemy, position, bossMob);
            }
        }
    }

    public IKillable GetNextWithBread()
    {
        // Searches in spawn order, so the oldest living enemy holding bread is returned, or null
        // when there is none.
        for (int i = 0; i < _spawnList.Count; i++)
        {
            IKillable k = _spawnList[i].GetComponent<IKillable>();
            if (k != null)
            {
                if (k.isAlive && k.isHoldingBread)
                {
                    return k;
                }
            }
        }
        return null;
    }

    public IKillable GetNext()
    {
        for (int i = 0; i < _spawnList.Count; i++)
        {
            IKillable k = _spawnList[i].GetComponent<IKillable>();
            if (k != null)
            {
                if (k.isAlive)
                {
                    return k;
                }
            }   
        }
        return null;
    }

    public IKillable GetNext(EnemyType type)
    {
        for (int i = 0; i < _spawnList.Count; i++)
        {
            IKillable k = _spawnList[i].GetComponent<IKillable>();
            if (k != null)
            {
                // Unlike GetNext(), this also skips enemies marked isGoingToDie.
                if (k.isAlive && !k.isGoingToDie && k.Type == type)
                {
                    return k;
                }
            }
        }
        return null;
    }

    public List<EnemyType> GetActiveTypes()
    {
        // Each type appears once, in the order its first living enemy that is not marked to die
        // was spawned.
        List<EnemyType> activeTypes = new List<EnemyType>();
        for (int i = 0; i < _spawnList.Count; i++)
        {
            IKillable k = _spawnList[i].GetComponent<IKillable>();
            if (k != null)
            {
                if (k.isAlive && !k.isGoingToDie)
                {
                    if (!activeTypes.Contains(k.Type))
                    {
                        activeTypes.Add(k.Type);
                    }
                }
            }
        }
        return activeTypes;
    }

    public void Remove(bool hasBread, GameObject go)
    {
        // Both lists shrink before onDespawned, which receives the new count. onAllDead then fires
        // with true only when every scheduled spawn has happened and no tracked object is left.
        _spawnList.Remove(go);
        _bossList.Remove(go);
        onDespawned?.Invoke(hasBread, _spawnList.Count);
        Destroy(go);

        if (_spawnIndex >= _spawnOrder.Count)
        {
            if (_spawnList.Count == 0)
            {
                onAllDead?.Invoke(_spawnOrder.Count, true);
            }
        }
    }

    // Combo

    void OnTargetAcquired(EnemyType type)
    {
        // Targeting a type loads a new Enemy for it, and that Enemy's ComboKeys is the sequence
        // CheckCombo compares against.
        _comboTarget = Get(type);
    }

    void OnTargetLost()
    {
        _comboTarget = null;
    }

    /// <summary>
    /// Treats the input as a prefix of the target's ComboKeys. With target keys A, B, C: input A, B
    /// raises only onComboProgress; A, B, C raises progress and then onComboResult(true, type); A,
    /// C, or any input longer than three keys, raises onComboResult(false, ...). Nothing happens
    /// when no target is set.
    /// </summary>
    void CheckCombo(List<ComboKey> combo)
    {
        if (_comboTarget != null)
        {
            bool matches = true;
            for (int i = 0; i < combo.Count; i++)
            {
                if (i < _comboTarget.ComboKeys.Count)
                {
                    if (combo[i] != _comboTarget.ComboKeys[i])
                    {
                        matches = false;
                        break;
                    }
                }
                else
                {
                    matches = false;
                    break;
                }
            }

            if (matches)
            {
                onComboProgress?.Invoke(combo);
                
                if (combo.Count == _comboTarget.ComboKeys.Count)
                {
                    onComboResult?.Invoke(true, _comboTarget.Type);
                }
            }
            else
            {
                onComboResult?.Invoke(false, EnemyType.Skelli);
            }
        }
    }

    void DebugCombo(List<ComboKey> combo)
    {
        string s = string.Empty;
        foreach (ComboKey k in combo)
        {
            if (s.Length > 0) { s += "-"; }
            s += k;
        }
        Debug.Log(s);
    }

    // Exit Sort Orders

    public int ExitSort()
    {
        // Hands out increasing values, one per call: 4, then 5, then 6.
        int value = _exitSort;
        _exitSort++;
        return value;
    }

    // Boss Events

    void OnBossDead()
    {
        // Divides elapsed, total and remaining schedule times by bossDeathMultiplier, which keeps
        // the progress ratio. With multiplier 3, _tick 6 and _totalTicks 30 become 2 and 10, still
        // 0.2, while a pending entry of 6 becomes 2, so the rest of the wave arrives three times
        // faster.
        _tock = 0;
        _tick = _tick / bossDeathMultiplier;
        _totalTicks = _totalTicks / bossDeathMultiplier;
        for (int i = _spawnIndex; i < _spawnOrder.Count; i++)
        {
            _spawnOrder[i].Tick = _spawnOrder[i].Tick / bossDeathMultiplier;
        }
        UpdateClock();
    }
}
