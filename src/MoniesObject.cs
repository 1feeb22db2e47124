/*
 * Runs a pooled coin. On spawn it gets a random upward impulse and spin, waits a random delay
 * under physics, then turns physics off and eases from its current position to endPoint along
 * curve. After speed seconds it despawns itself, and the despawn hook plays sfx and raises
 * onMonies with value. Start caches the components and runs the same reset as OnSpawned.
 */
using UnityEngine;
using TordaVio;

public class MoniesObject : MonoBehaviour, IPoolBait
{
    public static event MoniesEvent onMonies;

    public AnimationCurve curve;
    public Vector3 endPoint;
    public Vector2 force = new Vector2(3, 5);
    public float torque = 10;
    public float minDelay = 0.25f;
    public float maxDelay = 1;
    public float speed = 1;
    public int value = 1;
    public string sfx = "CoinGet1";
    Transform _t;
    Rigidbody2D _r;
    float _delay;
    float _time;
    float _wait;
    Vector3 _startPoint;
    bool _moving;

    void Start()
    {
        _t = transform;
        _r = GetComponent<Rigidbody2D>();

        OnSpawned();
    }

    void Update()
    {
        if (_moving)
        {
            _r.simulated = false;
            _time += Time.deltaTime;
            // The curve is sampled at elapsed time over speed, so with speed 1 it reads the curve
            // at 0.5 after half a second.
            _t.position = Vector3.Lerp(_startPoint, endPoint, curve.Evaluate(_time / speed));
            if (_time >= speed)
            {
                PoolShark.Despawn(gameObject);
            }
        }
        else
        {
            _delay += Time.deltaTime;
            if (_delay >= _wait)
            {
                _moving = true;
                // The flight starts wherever physics left the coin.
                _startPoint = _t.position;
            }
        }
    }

    public void OnSpawned()
    {
        _delay = 0f;
        _time = 0f;
        _wait = Random.Range(minDelay, maxDelay);
        _moving = false;

        _r.velocity = Vector2.zero;
        _r.angularVelocity = 0;
        _r.simulated = true;
        // The vertical impulse lies between half and all of force.y, so the default (3, 5) throws
        // up by 2.5 to 5 and sideways by -3 to 3.
        _r.AddForce(new Vector2(Random.Range(-force.x, force.x), Random.Range(force.y / 2, force.y)), ForceMode2D.Impulse);
        _r.AddTorque(Random.Range(-torque, torque), ForceMode2D.Impulse);
    }

    public void OnDespawned()
    {
        AudioManager.PlaySFX(sfx);
        onMonies?.Invoke(value);
    }

    public delegate void MoniesEvent(int value);
}
