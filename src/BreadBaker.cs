/*
 * Runs one bread at a time: each bread gets a random direction combo, the player's key presses are
 * matched against it in order, and cook time runs until one bread's share of the map's baking time
 * is reached. Clearing the combo speeds up cooking by comboMultiplier, and the bake result says
 * whether the combo was cleared. Progress and results go out through static events, so listeners
 * need no instance reference. NewCombo resets the shared timer and both combo lists between
 * breads.
 */
using System.Collections.Generic;
using UnityEngine;
using InControl;

public class BreadBaker : MonoBehaviour
{
    public float comboMultiplier = 1.5f;

    private List<ComboKey> _breadCombo = new List<ComboKey>();
    private List<ComboKey> _currentCombo = new List<ComboKey>();

    private float _cookSpeed;
    private float _cookTime;

    private bool _comboCleared;

    private PlayerKeys _keys;
    private Map _map;

    public delegate void BakeComboResult(bool success);
    public static event BakeComboResult onComboResult = null;

    public delegate void BakeComboStart(List<ComboKey> keys);
    public static event BakeComboStart onNewCombo = null;
    public static event BakeComboStart onComboProgress = null;

    public delegate void BakeProgressEvent(float breadPercent);
    public static event BakeProgressEvent onProgress = null;

    public delegate void BakeFinishEvent(bool success);
    public static event BakeFinishEvent onBaked = null;

    private void Start()
    {
        _keys = PlayerKeys.Create();
        _map = MapManager.Instance.CurrentMap;

        // Time per bread: BakingTime 60 and maxBreads 10 give 6 seconds. NewCombo must come after
        // this, because it reads _map.
        _cookSpeed = _map.BakingTime / GameManager.Instance.maxBreads;

        NewCombo();
    }

    private int _lastCount = 0;

    private void Update()
    {
        if(!TimeManager.isPaused && !GameManager.isStarted)
        {
            if(!LoadManager.Instance || !LoadManager.Instance.isLoading)
            {
                // After a clear, time runs faster. With comboMultiplier 1.5, a 6-second bread
                // cleared at 2 s finishes its remaining 4 s in about 2.7 s.
                _cookTime += Time.deltaTime * (_comboCleared ? comboMultiplier : 1f);

                // Input combo
                if (!_comboCleared)
                {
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

                    // Check combo keys
                    for(int i = 0; i < _currentCombo.Count; i++)
                    {
                        // A wrong key clears all input, and so do more keys than the combo holds
                        // (several pressed in one frame). The player then restarts from the first
                        // key.
                        if(i >= _breadCombo.Count || _currentCombo[i] != _breadCombo[i])
                        {
                            _currentCombo.Clear();
                            onComboResult?.Invoke(false);
                            break;
                        }
                    }

                    // Success
                    if(_currentCombo.Count == _breadCombo.Count)
                    {
                        // Only a full, matching list gets here, since any mismatch was cleared
                        // above. With zero BakingKeys, the empty list matches on the first frame.
                        _comboCleared = true;
                        onComboResult?.Invoke(true);

                        AudioManager.PlaySFX("BreadCombo");
                    }

                    if(_lastCount != _currentCombo.Count)
                    {
                        // NewCombo does not reset _lastCount, so the emptied list is reported once
                        // for the new bread. Subscribers receive the live list instance.
                        _lastCount = _currentCombo.Count;
                        onComboProgress?.Invoke(_currentCombo);
                    }
                }

                // Cooking event
                if (_cookTime >= _cookSpeed)
                {
                    // NewCombo sets _cookTime back to 0, so the onProgress call below reports 0
                    // and the ratio passed stays below 1.
                    onBaked?.Invoke(_comboCleared);

                    // New bread
                    NewCombo();
                }

                // Cook progress
                onProgress?.Invoke(_cookTime / _cookSpeed);
            }
        }
    }

    private void NewCombo()
    {
        // Reset
        _cookTime = 0;
        _breadCombo.Clear();
        _comboCleared = false;
        _currentCombo.Clear();

        // New combo
        for (int i = 0; i < _map.BakingKeys; i++)
        {
            // Integer Random.Range excludes its upper bound, so each key is one of ComboKey values
            // 0 to 3.
            _breadCombo.Add((ComboKey)Random.Range(0, 4));
        }

        // Event
        onNewCombo?.Invoke(_breadCombo);
    }
}
