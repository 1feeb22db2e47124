using UnityEngine;

/// <summary>
/// Base of the customer parts. Each part caches its siblings on the prefab root in Awake, as
/// BossCommon does, so any one of them found by GetComponent reaches the others.
/// </summary>
public class EnemyCommon : MonoBehaviour
{
  protected Transform _t;
  protected Rigidbody2D _r;

  public EnemyStats Stats { get; private set; }
  public EnemyMovement Movement { get; private set; }
  public EnemyGuarder Guarder { get; private set; }
  public EnemyAnimation Animation { get; private set; }
  public EnemyDebug DBug { get; private set; }

  protected virtual void Awake()
  {
    _t = transform;
    _r = GetComponent<Rigidbody2D>();
    Stats = GetComponent<EnemyStats>();
    Movement = GetComponent<EnemyMovement>();
    Guarder = GetComponent<EnemyGuarder>();
    Animation = GetComponent<EnemyAnimation>();
    DBug = GetComponent<EnemyDebug>();
  }
}
