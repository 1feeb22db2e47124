/*
 * Gathers arrow presses into a combo list and raises onComboUpdate whenever its length changes
 * since the last broadcast. Listeners receive the live list, which the Clear calls below empty
 * later. The list is cleared on a new target type, on a lost target and on every combo result. A
 * successful combo locks input if an ice mage slowed the speed below 1, and onLocked reports the
 * state. Input unlocks when a skull hits while locked or when its target despawns.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerInput : MonoBehaviour
{
    public delegate void PlayerInputEvent(List<ComboKey> keyCombo);
    public static event PlayerInputEvent onComboUpdate;

    public delegate void PlayerInputLock(bool locked);
    public static event PlayerInputLock onLocked;

    List<ComboKey> _currentCombo = new List<ComboKey>();
    PlayerKeys _keys;
    int _lastCount;
    EnemyType _lastType;
    bool _hasTarget;
    bool _locked;
    /// <summary>
    /// Set by ToggleLock; it only takes effect as _locked on the next successful combo.
    /// </summary>
    bool _lockMeUp;

    void OnEnable()
    {
        EnemyManager.onComboResult += ComboResult;
        EnemyTargeter.onTargetSelected += OnTargetAcquired;
        EnemyTargeter.onTargetLost += OnTargetLost;
        SkullCommon.onHitTarget += OnHitTarget;
        SkullCommon.onTargetDespawned += Unlock;
        BossLogic_IceMage.onSpeedChange += ToggleLock;
    }

    void OnDisable()
    {
        EnemyManager.onComboResult -= ComboResult;
        EnemyTargeter.onTargetSelected -= OnTargetAcquired;
        EnemyTargeter.onTargetLost -= OnTargetLost;
        SkullCommon.onHitTarget -= OnHitTarget;
        SkullCommon.onTargetDespawned -= Unlock;
        BossLogic_IceMage.onSpeedChange -= ToggleLock;
    }

    void Start()
    {
        _keys = PlayerKeys.Create();
    }

    void Update()
    {
        if (!_locked)
        {
            if (GameManager.isStarted && !GameManager.isPaused && !GameManager.isGameOver)
            {
                // tutorial check
                if (GameManager.Instance.Map.MapID == "Z1M1" && GameManager.Instance.BreadSold == 0)
                {
                    return;
                }

                // Several keys pressed in one frame are added in the order Up, Down, Left, Right,
                // and only one update is raised.
                if (_keys.Up.WasPressed)
                {
                    _currentCombo.Add(ComboKey.Up);
                }
                if (_keys.Down.WasPressed)
                {
                    _currentCombo.Add(ComboKey.Down);
                }
                if (_keys.Left.WasPressed)
                {
                    _currentCombo.Add(ComboKey.Left);
                }
                if (_keys.Right.WasPressed)
                {
                    _currentCombo.Add(ComboKey.Right);
                }
                if (_lastCount != _currentCombo.Count)
                {
                    _lastCount = _currentCombo.Count;
                    onComboUpdate?.Invoke(_currentCombo);
                }
            }
        }
    }

    void ToggleLock(float speed)
    {
        // A speed of 0.5, for example, arms the lock; a speed of 1 or more disarms it.
        _lockMeUp = speed < 1f;
    }

    void ComboResult(bool success, EnemyType enemyType)
    {
        _currentCombo.Clear();
        if (success)
        {
            _locked = _lockMeUp;
            onLocked?.Invoke(_locked);
        }
    }

    void OnTargetAcquired(EnemyType type)
    {
        // Selecting the same type again keeps a partly entered combo; only a new type, or any type
        // after a loss, clears it.
        if (!_hasTarget || _lastType != type)
        {
            _hasTarget = true;
            _lastType = type;
            _currentCombo.Clear();
        }
    }

    void OnTargetLost()
    {
        _hasTarget = false;
        _currentCombo.Clear();
    }

    void OnHitTarget()
    {
        if (_locked)
        {
            _currentCombo.Clear();
            Unlock();
        }
    }

    /// <summary>
    /// Subscribed to onTargetDespawned as well, so that event unlocks even when input was not
    /// locked.
    /// </summary>
    void Unlock()
    {
        _locked = false;
        onLocked?.Invoke(_locked);
    }
}
