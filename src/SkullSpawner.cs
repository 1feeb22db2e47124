/*
 * Spawns a skull each time the enemy manager reports a successful combo, unless the skull already
 * in flight allows combos, in which case that skull is retargeted instead. A toggle key arms a
 * one-shot special skull whose prefab comes from the skull trinket loaded in Start. Spawning with
 * special armed disarms it and raises onSpecialToggle so listeners track the state. Miss and
 * despawn events clear the tracked skull, so the next combo spawns a fresh one.
 */
using System;
using UnityEngine;
using InControl;

public class SkullSpawner : MonoBehaviour
{
    public delegate void SkullEvent();
    public static event SkullEvent onSpawned;

    public delegate void SpecialSkullEvent(bool active);
    public static event SpecialSkullEvent onSpecialToggle;

    public Transform homePoint;
    public GameObject skullPrefabDefault;
    public GameObject skullPrefabCrazed;
    public GameObject skullPrefabFlower;
    public GameObject skullPrefabNecro;
    public GameObject skullPrefabGemmed;
    public GameObject skullPrefabDemon;

    private Transform _t;

    private SkullCommon _activeSkull;
    private bool _useSpecial;

    private PlayerKeys _keys;

    private TrinketType _trinket;


    private void OnEnable()
    {
        SkullCommon.onMiss += OnMissed;
        SkullCommon.onTargetDespawned += OnMissed;

        EnemyManager.onComboResult += OnCombo;
    }

    private void OnDisable()
    {
        SkullCommon.onMiss -= OnMissed;
        SkullCommon.onTargetDespawned -= OnMissed;

        EnemyManager.onComboResult -= OnCombo;
    }


    private void Start()
    {
        _t = transform;
        _keys = PlayerKeys.Create();

        // The stored wagon trinket ID is read per user, with -1 passed as the default.
        int trinketID = SD.Load("wagonTrinket3", SteamManager.Username, -1);
        Trinket trinket = UserManager.GetTrinket(trinketID);
        if (trinket != null)
        {
            Debug.Log(trinket.Type);
            // Only the five skull trinkets are kept; any other trinket leaves _trinket at its
            // default value.
            if (trinket.Type == TrinketType.HornedSkull ||
                trinket.Type == TrinketType.GemmedSkull ||
                trinket.Type == TrinketType.FlowerSkull ||
                trinket.Type == TrinketType.FlameSkull ||
                trinket.Type == TrinketType.CrazedSkull)
            {
                _trinket = trinket.Type;
            }
        }
    }


    private void Update()
    {
        // The toggle is ignored while the game is paused or any window is open.
        if (!TimeManager.isPaused && WindowManager.Instance.Windows <= 0)
        {
            if (_keys.ToggleSkullType.WasPressed)
            {
                _useSpecial = !_useSpecial;
                onSpecialToggle?.Invoke(_useSpecial);
            }
        }
    }


    private void OnCombo(bool success, EnemyType enemyType)
    {
        if (success)
        {
            // Unity's bool conversion makes this false for a destroyed skull as well as a null
            // one. An armed special always goes to SpawnSkull instead.
            if (!_useSpecial && _activeSkull && _activeSkull.Logic.comboAllowed)
            {
                _activeSkull.Logic.Combo = true;
                _activeSkull.Logic.NextTarget = enemyType;
            }
            else
            {
                SpawnSkull(enemyType);
            }
        }
    }

    private void SpawnSkull(EnemyType enemyType)
    {
        GameObject prefab = skullPrefabDefault;

        if (_useSpecial)
        {
            _useSpecial = false;
            onSpecialToggle?.Invoke(_useSpecial);
            // With special armed and a combo-capable skull in flight, the special is disarmed and
            // consumed without spawning: the call back into OnCombo now takes the retarget branch.
            if (_activeSkull && _activeSkull.Logic.comboAllowed)
            {
                OnCombo(true, enemyType);
                return;
            }

            // The special skull is the one of the skull trinket on the wagon; without one it is
            // the default.
            switch (_trinket)
            {
                case TrinketType.CrazedSkull: prefab = skullPrefabCrazed; break;
                case TrinketType.FlowerSkull: prefab = skullPrefabFlower; break;
                case TrinketType.FlameSkull: prefab = skullPrefabNecro; break;
                case TrinketType.GemmedSkull: prefab = skullPrefabGemmed; break;
                case TrinketType.HornedSkull: prefab = skullPrefabDemon; break;
            }
        }

        GameObject clone = Instantiate(prefab, _t.position, Quaternion.identity);
        SkullCommon skull = clone.GetComponent<SkullCommon>();

        skull.Logic.home = homePoint;
        skull.Logic.target = EnemyManager.Instance.GetNext(enemyType);

        // The animation gets the trinket type even when the default prefab was spawned.
        skull.Animation.type = _trinket;

        // Equals(null) also catches a destroyed Unity target that is not a C# null.
        if (skull.Logic.target != null && !skull.Logic.target.Equals(null))
        {
            skull.Logic.target.isBeingAttacked = true;
        }

        // Only the newest skull is tracked; an earlier one in flight loses its reference here.
        _activeSkull = skull;
        AudioManager.PlaySFX("SkullDrop");
        onSpawned?.Invoke();
    }


    private void OnMissed()
    {
        _activeSkull = null;
    }
}
