/*
 * Moves a skull through its phases. It falls under physics until it drops to home's height,
 * raising onHit, then flies from home to the target, deals damage and arcs back home. On return it
 * either chains to the next enemy of NextTarget when Combo is set, or drops under physics with a
 * miss. A vanished target sends it flying right. Once home is null, physics takes over and the
 * skull is destroyed after despawnTime. _time is the single timer, reset at each phase change and
 * scaled by SkullSpeedModifier while flying.
 */
using UnityEngine;

public class SkullLogic_Default : SkullLogic
{
    public float gravity = -1;
    public float targetSpeed = 0.25f;
    public float targetMaxDistance = 20f;
    public float returnSpeed = 1.25f;
    public float returnHeight = 5;
    public float torque = 15;
    public float multiplierStep = 0.75f;
    public float maxMultiplier = 5f;
    bool _spawning = true;
    float _time;
    bool _returning;
    Vector3 _oldTarget;
    float _torque;
    float _multiplier;

    void Update()
    {
        if (home)
        {
            if (_spawning && _t.position.y <= home.position.y)
            {
                _spawning = false;
                OnHit();
            }
            if (!_spawning)
            {
                _r.simulated = false;
                // Scaling here speeds up or slows down both flight legs together.
                _time += Time.deltaTime * GameManager.Instance.SkullSpeedModifier;
                if (_returning)
                {
                    // The control point is the midpoint lifted by returnHeight, so the three Lerps
                    // below trace a quadratic Bezier that peaks half that height above the
                    // midpoint: 2.5 for the default 5.
                    var arcPoint = _oldTarget + (home.position - _oldTarget) / 2 + (Vector3.up * returnHeight);
                    var tempA = Vector3.Lerp(_oldTarget, arcPoint, _time / returnSpeed);
                    var tempB = Vector3.Lerp(arcPoint, home.position, _time / returnSpeed);
                    _t.position = Vector3.Lerp(tempA, tempB, _time / returnSpeed);
                    if (_time >= returnSpeed)
                    {
                        // Resetting here starts the next leg, or the despawn countdown after a
                        // miss, from zero.
                        _time = 0;
                        if (Combo)
                        {
                            Combo = false;
                            target = EnemyManager.Instance.GetNext(NextTarget);
                            _returning = false;
                            _torque = Random.Range(-torque, torque);
                            // Raising onHit again replays the attack for each chained throw.
                            OnHit();
                        }
                        else
                        {
                            home = null;
                            _r.velocity = new Vector2(-3, 5);
                            OnMiss();
                        }
                    }
                }
                else if (target != null && !target.Equals(null))
                {
                    // Travel time grows with distance: 10 units at the default max of 20 and speed
                    // of 0.25 takes 0.125 seconds.
                    var timeToTravel = (Vector3.Distance(home.position, target.Transform.position) / targetMaxDistance) * targetSpeed;
                    var endPoint = target.Transform.position + new Vector3(0, 0.5f);
                    _t.position = Vector3.Lerp(home.position, endPoint, _time / timeToTravel);
                    if (_time >= timeToTravel)
                    {
                        _time = 0;
                        // The skull arcs back home from _oldTarget, then chains a combo or drops.
                        _returning = true;
                        _oldTarget = endPoint;
                        _torque = Random.Range(-torque, torque);
                        target.TakeDamage(damage, _multiplier);
                        OnHitTarget();
                    }
                }
                else
                {
                    home = null;
                    // _time is not reset on this path, so the despawn countdown continues from the
                    // flight time.
                    _r.velocity = new Vector2(50, 0);
                    OnTargetDespawned();
                }
                // The spin is not scaled by the speed modifier; a _torque of 15 turns 1125 degrees
                // per second. It stays 0 until the first hit.
                _t.Rotate(new Vector3(0, 0, _torque) * 75 * Time.deltaTime);
            }
        }
        else
        {
            _r.simulated = true;
            _time += Time.deltaTime;
            if (_time >= despawnTime)
            {
                Destroy(gameObject);
            }
        }
    }
}
