/*
 * Drives the title-screen bread. Cooked places it at spawnPoint and throws it under physics with a
 * random sideways impulse and spin. After returnDelay seconds, Update freezes physics and eases it
 * back to its parent's origin with identity rotation along returnCurve over returnSpeed seconds.
 * Because _done starts false, this wait-and-return also runs once from load, before any throw.
 */
using UnityEngine;

public class TitleBreadObject : MonoBehaviour
{
    public Transform spawnPoint;
    public AnimationCurve returnCurve;
    public Vector2 spawnForce = new Vector2(5, 5);
    public float torque = 5;
    public float returnDelay = .5f;
    public float returnSpeed = 1;
    float _delay;
    float _time;
    Transform _t;
    Rigidbody2D _r;
    bool _returning;
    Vector3 _fromPosition;
    Quaternion _fromRotation;
    bool _done;

    /// <summary>
    /// Cooked uses the transform and body cached here, so it must not run before Start.
    /// </summary>
    void Start()
    {
        _t = transform;
        _r = GetComponent<Rigidbody2D>();

    }

    /// <summary>
    /// Each throw by Cooked is followed by one return; _done stops the easing until the next throw.
    /// </summary>
    void Update()
    {
        if (!_done)
        {
            if (_returning)
            {
                _time += Time.deltaTime;
                // The curve is sampled at elapsed over returnSpeed; with returnSpeed 1, a quarter
                // second in reads the curve at 0.25. The target is a local position, while the
                // rotation eases in world space.
                _t.localPosition = Vector3.Lerp(_fromPosition, Vector3.zero, returnCurve.Evaluate(_time / returnSpeed));
                _t.rotation = Quaternion.Slerp(_fromRotation, Quaternion.identity, returnCurve.Evaluate(_time / returnSpeed));

                if (_time >= returnSpeed)
                {
                    _done = true;
                }
            }
            else
            {
                _delay += Time.deltaTime;
                if (_delay >= returnDelay)
                {
                    _returning = true;
                    // The ease starts from wherever physics left the bread.
                    _fromPosition = _t.localPosition;
                    _fromRotation = _t.rotation;
                    _r.simulated = false;
                }
            }
        }
    }

    public void Cooked()
    {
        _t.position = spawnPoint.position;
        // Back under physics, with the return timed from this throw.
        _r.simulated = true;
        _returning = false;
        _done = false;
        _delay = 0;
        _time = 0;
        _r.AddForce(new Vector2(Random.Range(-spawnForce.x, spawnForce.x), spawnForce.y), ForceMode2D.Impulse);
        _r.AddTorque(Random.Range(-torque, torque), ForceMode2D.Impulse);
        AudioManager.PlaySFX("BreadCooked");
    }
}
