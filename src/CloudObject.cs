/*
 * Moves one cloud to the right at a random speed. When it passes maxX, it wraps back to minX at a
 * new random height. Each spawn or wrap picks a new speed, sprite variant and horizontal flip. The
 * sprite range comes from the current map.
 */
using UnityEngine;

public class CloudObject : MonoBehaviour
{
  public float minHeight;
  public float maxHeight;
  public float minSpeed = 0.25f;
  public float maxSpeed = 3f;
  public float minX;
  public float maxX;

  private float _speed;
  private Transform _t;
  private tk2dSprite _sprite;

  private void Start()
  {
    _t = transform;
    _sprite = GetComponentInChildren<tk2dSprite>();

    Init();
  }

  private void Init()
  {
    int min = MapManager.Instance.CurrentMap.MinCloud;
    int max = MapManager.Instance.CurrentMap.MaxCloud;

    _speed = Random.Range(minSpeed, maxSpeed);
    // The int overload of Random.Range excludes its upper bound, so max + 1 makes MaxCloud itself
    // a possible sprite.
    _sprite.SetSprite("cloud" + Random.Range(min, max + 1));
    _sprite.FlipX = Random.Range(0f, 1f) <= 0.5f;
  }

  private void Update()
  {
    _t.Translate(Vector3.right * _speed * Time.deltaTime);

    // The wrap bounds are set by CloudSpawner just after it instantiates the cloud.
    if (_t.position.x >= maxX)
    {
      Vector3 pos = _t.position;
      pos.x = minX;
      pos.y = Random.Range(minHeight, maxHeight);
      _t.position = pos;

      Init();
    }
  }
}
