/*
 * Shows the targeted enemy's combo as a row of key sprites centred on this object and marks keys
 * pressed as the player progresses. When eventsEnabled is set, it follows targeting, combo, result
 * and lock events: a new target type rebuilds the row, a lost target clears it, and a failed combo
 * or an unlock releases every key. The lock state is stored so that a row built while locked
 * starts pressed. With events off, callers drive it through the public Set and Clear.
 */
using System.Collections.Generic;
using UnityEngine;

public class KeyComboDisplay : MonoBehaviour
{
    public GameObject keyPrefab;
    public float spacing;
    /// <summary>
    /// OnEnable and OnDisable both read this flag, so it must not change while the component is
    /// enabled, or the unsubscribe will not match the subscribe.
    /// </summary>
    public bool eventsEnabled = true;
    /// <summary>
    /// Holds one entry per key in the current row, in combo order, so that key position i in a
    /// progress list maps to _sprites[i].
    /// </summary>
    List<KeySprite> _sprites = new List<KeySprite>();
    bool _first = true;
    bool _lock;
    EnemyType _type;

    void OnEnable()
    {
        if (eventsEnabled)
        {
            EnemyTargeter.onTargetSelected += OnTargetAcquired;
            EnemyTargeter.onTargetLost += OnTargetLost;
            EnemyManager.onComboProgress += OnComboProgress;
            EnemyManager.onComboResult += OnComboResult;
            PlayerInput.onLocked += OnLocked;
        }
    }

    void OnDisable()
    {
        if (eventsEnabled)
        {
            EnemyTargeter.onTargetSelected -= OnTargetAcquired;
            EnemyTargeter.onTargetLost -= OnTargetLost;
            EnemyManager.onComboProgress -= OnComboProgress;
            EnemyManager.onComboResult -= OnComboResult;
            PlayerInput.onLocked -= OnLocked;
        }
    }

    void OnComboResult(bool success, EnemyType enemyType)
    {
        if (!success)
        {
            AudioManager.PlaySFX("Error1");
            Reset();
        }
    }

    void OnTargetAcquired(EnemyType type)
    {
        // _first forces the first target, and the first after a lost one, to build the row even
        // when its type equals _type.
        if (_type != type || _first)
        {
            _type = type;
            _first = false;
            Set(EnemyManager.Instance.Get(type));
        }
    }

    void OnComboProgress(List<ComboKey> keys)
    {
        // Each progress event marks the first keys.Count sprites again, earlier keys included, and
        // WasPressed keeps those repeats silent.
        for (var i = 0; i < keys.Count; i++)
        {
            _sprites[i].WasPressed();
        }
    }

    void OnTargetLost()
    {
        Clear();
        _first = true;
    }

    void OnLocked(bool locked)
    {
        // Stored so that Set gives newly built keys the pressed look while input is locked.
        _lock = locked;
        if (!locked)
        {
            Reset();
        }
    }

    void Reset()
    {
        foreach (var key in _sprites)
        {
            key.Released();
        }
    }

    public void Clear()
    {
        // The list is emptied at once, but Destroy only takes effect at the end of the frame, so
        // the children can still be iterated here while they are being destroyed.
        _sprites.Clear();
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }

    public void Set(Enemy enemy)
    {
        Clear();

        if (enemy != null)
        {
            var count = enemy.ComboKeys.Count;
            // Starts half a spacing left of centre times the count, so the row is centred: with 3
            // keys and spacing 1, x is -1.5 + 0.5 = -1, which gives -1, 0 and 1; with 4 keys it
            // gives -1.5, -0.5, 0.5 and 1.5.
            var x = -spacing * (count / 2f) + spacing / 2;
            for (var i = 0; i < enemy.ComboKeys.Count; i++)
            {
                var clone = Instantiate(keyPrefab, transform);
                clone.transform.localPosition = new Vector3(x, 0, 0);
                var sprite = clone.GetComponent<KeySprite>();
                sprite.direction = enemy.ComboKeys[i];
                sprite.isPressed = _lock;
                x += spacing;
                _sprites.Add(sprite);
            }

        }
    }
}
