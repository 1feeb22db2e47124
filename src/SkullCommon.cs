/*
 * Serves as the base for skull components. Awake caches the transform, the rigidbody and the
 * sibling SkullLogic and SkullAnimation. The protected helpers play a sound and raise static
 * events, so every listener hears every skull and cannot tell which one fired. In these files,
 * onHit drives the baker's attack animation, and onHitTarget and onTargetDespawned drive the input
 * unlock.
 */
using UnityEngine;

public class SkullCommon : MonoBehaviour
{
    public delegate void SkullEvent();
    public static event SkullEvent onHit;
    public static event SkullEvent onMiss;
    public static event SkullEvent onHitTarget;
    public static event SkullEvent onTargetDespawned;

    public delegate void SkullMultiplierEvent(float multiplier);
    public static event SkullMultiplierEvent onMultiplier;

    protected Transform _t;
    protected Rigidbody2D _r;

    public SkullLogic Logic { get; private set; }
    public SkullAnimation Animation { get; private set; }

    /// <summary>
    /// Subclasses that override this must call it, because the movement code depends on _t and _r.
    /// </summary>
    protected virtual void Awake()
    {
        _t = transform;
        _r = GetComponent<Rigidbody2D>();
        Logic = GetComponent<SkullLogic>();
        Animation = GetComponent<SkullAnimation>();
    }

    protected void OnHit()
    {
        AudioManager.PlaySFX("SkullHit");
        onHit?.Invoke();
    }

    protected void OnMiss()
    {
        AudioManager.PlaySFX("SkullBonk");
        onMiss?.Invoke();
    }

    protected void OnHitTarget()
    {
        // Uses the same sound as a miss.
        AudioManager.PlaySFX("SkullBonk");
        onHitTarget?.Invoke();
    }

    protected void OnTargetDespawned()
    {
        onTargetDespawned?.Invoke();
    }

    protected void OnMultiplier(float multiplier)
    {
        onMultiplier?.Invoke(multiplier);
    }
}
