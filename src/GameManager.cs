using UnityEngine;
using TordaVio;

/// <summary>
/// Runs a level: the baking phase, the bread sales, the knock-outs and the game over with its
/// saved results.
/// </summary>
public class GameManager : MonoBehaviour
{
  public delegate void GameEvent();
  public delegate void BreadEvent(int amount);
  public delegate void GameOverEvent(bool success, int rating, int breadSold, int breadTaken, int totalEnemies, int monies);

  public static event GameEvent onPreStart;
  public static event GameEvent onGameStart;
  public static event BreadEvent onBreadUpdated;
  public static event BreadEvent onNoBread;
  public static event GameOverEvent onGameOver;

  public int maxBreads = 20;
  /// <summary>
  /// PoolShark pool of the coin a knocked-out customer drops, and a buyer pays with; it flies to
  /// moniesEnd.
  /// </summary>
  public string moniesPrefab;
  public Transform moniesEnd;

  private int _baked;
  private int _breads;
  private int _breadTaken;
  private int _kos;
  private int _monies;

  public static GameManager Instance { get; private set; }
  public static bool isStarted { get; private set; }
  public static bool isGameOver { get; private set; }
  public static bool isPaused => TimeManager.isPaused;

  public Map Map { get; private set; }
  public int BreadSold { get; private set; }
  public float SkullSpeedModifier { get; private set; } = 1f;

  /// <summary>
  /// Share of the baking phase done, 0 to 1, one step per bread out of the oven.
  /// </summary>
  public float BakingPercent => (float)_baked / maxBreads;

  #region Unity methods

  private void OnEnable()
  {
    BreadBaker.onBaked += OnBaked;
    EnemyMovement.onPurchase += OnPurchase;
    EnemyStats.onDead += OnEnemyDead;
    MoniesObject.onMonies += OnMonies;
    BossLogic_IceMage.onSpeedChange += OnSpeedChange;
    SkullSpawner.onSpawned += OnSkullSpawned;
    EnemyManager.onAllDead += OnAllDead;
  }

  private void OnDisable()
  {
    BreadBaker.onBaked -= OnBaked;
    EnemyMovement.onPurchase -= OnPurchase;
    EnemyStats.onDead -= OnEnemyDead;
    MoniesObject.onMonies -= OnMonies;
    BossLogic_IceMage.onSpeedChange -= OnSpeedChange;
    SkullSpawner.onSpawned -= OnSkullSpawned;
    EnemyManager.onAllDead -= OnAllDead;
  }

  private void Awake()
  {
    Instance = this;
    // The flags are static, so a retried level must not start already started or over.
    isStarted = false;
    isGameOver = false;
    Map = MapManager.Instance.CurrentMap;
  }

  private void Start()
  {
    onBreadUpdated?.Invoke(_breads);
  }

  #endregion

  #region Event listeners

  /// <summary>
  /// Every bread out of the oven ends one step of the baking; only those baked with their combo
  /// count. Customers are let in only once the last one is out.
  /// </summary>
  private void OnBaked(bool success)
  {
    _baked++;

    if (success)
    {
      _breads++;
      onBreadUpdated?.Invoke(_breads);
    }

    if (_baked >= maxBreads)
    {
      onPreStart?.Invoke();
      isStarted = true;
      onGameStart?.Invoke();
    }
  }

  /// <summary>
  /// A customer who gets bread pays its payout (a thief's is 0).
  /// </summary>
  private void OnPurchase(int enemyID, EnemyStats stats)
  {
    if (_breads > 0)
    {
      _breads--;
      BreadSold++;
      stats.SetBread(true);
      DropCoin(stats.PayoutMonies, stats.transform.position);
      onBreadUpdated?.Invoke(_breads);
    }
    else
    {
      stats.NoBreads();
      onNoBread?.Invoke(_breads);
    }
  }

  /// <summary>
  /// A knocked-out customer drops its coins, and its bread counts as taken back.
  /// </summary>
  private void OnEnemyDead(EnemyType type, bool holdingBread, int monies, Vector3 position, bool breadWasStolen)
  {
    _kos++;

    if (holdingBread) _breadTaken++;

    DropCoin(monies, position);
  }

  /// <summary>
  /// A coin worth monies flies from position to the counter, which counts it when it lands.
  /// </summary>
  private void DropCoin(int monies, Vector3 position)
  {
    if (monies > 0)
    {
      MoniesObject coin = PoolShark.Spawn(moniesPrefab, position, null, false).GetComponent<MoniesObject>();
      coin.endPoint = moniesEnd.position;
      coin.value = monies;
    }
  }

  private void OnMonies(int value)
  {
    _monies += value;
  }

  private void OnSpeedChange(float speed)
  {
    SkullSpeedModifier = speed;
  }

  private void OnSkullSpawned()
  {
    SkullSpawner.onSpawned -= OnSkullSpawned;
    SD.Save("babysFirstSkull", true, SteamManager.Username);
  }

  /// <summary>
  /// Raised again on later ticks, so only the first call ends the game. A boss still standing is a
  /// loss. The results are saved before onGameOver, whose listeners read them back.
  /// </summary>
  private void OnAllDead(int totalEnemies, bool isBossDead)
  {
    if (isGameOver) return;

    int rating = isBossDead ? Map.RatingFor(BreadSold, totalEnemies) : 0;
    bool success = rating > 0;
    string user = SteamManager.Username;

    // The best run's pair is kept, so the stars on the map always come from one real run.
    if (success && (rating > Map.Rating || rating == Map.Rating && BreadSold + _breadTaken > Map.BreadSold + Map.BreadTaken))
    {
      SD.Save(Map.MapID + "_BreadSold", BreadSold, user);
      SD.Save(Map.MapID + "_BreadTaken", _breadTaken, user);
    }
    if (success && _monies > Map.Monies) SD.Save(Map.MapID + "_Monies", _monies, user);
    SD.Save(Map.MapID + "_wasPlayed", true, user);

    UserManager.AddMonies(_monies);
    UserManager.TrackBread(BreadSold);
    UserManager.TrackKOs(_kos);

    isGameOver = true;
    onGameOver?.Invoke(success, rating, BreadSold, _breadTaken, totalEnemies, _monies);
  }

  #endregion
}
