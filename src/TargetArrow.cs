using UnityEngine;

/// <summary>
/// Marker that parents itself to the next enemy of the targeted type so it follows that enemy.
/// </summary>
public class TargetArrow : MonoBehaviour
{
    public GameObject sprite;
    Transform _t;
    EnemyType _currentType;

    void OnEnable()
    {
        EnemyTargeter.onTargetSelected += TargetAcquired;
        EnemyTargeter.onTargetLost += TargetLost;
        EnemyStats.onDead += TargetDied;
    }

    void OnDisable()
    {
        EnemyTargeter.onTargetSelected -= TargetAcquired;
        EnemyTargeter.onTargetLost -= TargetLost;
        EnemyStats.onDead -= TargetDied;
    }

    /// <summary>
    /// When an enemy of the marked type dies while the marker shows, the marker moves on to the
    /// next one of that type or hides.
    /// </summary>
    void TargetDied(EnemyType type, bool holdingBread, int monies, Vector3 position, bool breadWasStolen)
    {
        if (sprite.activeSelf && _currentType == type)
        {
            TargetAcquired(type);
        }
    }

    void Start()
    {
        _t = transform;
        sprite.SetActive(false);
    }

    void TargetAcquired(EnemyType type)
    {
        IKillable target = EnemyManager.Instance.GetNext(type);
        if (target != null)
        {
            sprite.SetActive(true);
            // Parenting keeps the marker on the target's TargetPoint as it moves.
            _t.parent = target.TargetPoint;
            _t.localPosition = Vector3.zero;

            _currentType = target.Type;
        }
        else
        {
            TargetLost();
        }
    }

    void TargetLost()
    {
        sprite.SetActive(false);
        // Unparented so the marker is not destroyed along with its former target.
        _t.parent = null;
    }
}
