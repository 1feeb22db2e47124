using UnityEngine;

/// <summary>
/// Sent by a BreadBot: flies left to endPoint, buys the bread for its bot, flies back and is
/// destroyed.
/// </summary>
public class EnemyDrone : MonoBehaviour
{
  public float endPoint;
  public EnemyMovement_BreadBot bot;
  public float speed = 3f;

  private Transform _t;
  private float _startPoint;
  private bool _bought;

  private void Start()
  {
    _t = transform;
    _startPoint = _t.position.x;
  }

  private void Update()
  {
    Vector3 pos = _t.position;
    pos.x += (_bought ? speed : -speed) * Time.deltaTime;
    _t.position = pos;

    if (!_bought && pos.x <= endPoint)
    {
      _bought = true;
      // A bot knocked out meanwhile buys nothing.
      if (bot && bot.Stats.isAlive) bot.DroneBoughtBread();
    }
    else if (_bought && pos.x >= _startPoint)
    {
      Destroy(gameObject);
    }
  }
}
