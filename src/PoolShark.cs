using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TordaVio
{
  /// <summary>
  /// Persistent object pool. Each prefab is a pool named after it; Spawn reuses an idle object of
  /// that pool or makes one. A sound entry (with an AudioSource) plays and goes back to its pool when
  /// its clip ends.
  /// </summary>
  public class PoolShark : MonoBehaviour
  {
    public List<GameObject> prefabs = new List<GameObject>();

    private static PoolShark _instance;

    private readonly Dictionary<string, List<GameObject>> _pools = new Dictionary<string, List<GameObject>>();

    #region Unity methods

    private void Awake()
    {
      _instance = this;
      DontDestroyOnLoad(gameObject);
    }

    #endregion

    #region Public methods

    public static GameObject Spawn(string name, Transform parent, bool worldPositionStays)
    {
      return Spawn(name, Vector3.zero, parent, worldPositionStays);
    }

    /// <summary>
    /// Objects spawned without a parent are kept under the pool, so they outlive scene loads.
    /// </summary>
    public static GameObject Spawn(string name, Vector3 position, Transform parent, bool worldPositionStays)
    {
      GameObject prefab = _instance ? _instance.prefabs.Find(p => p.name == name) : null;

      if (!prefab)
      {
        Debug.LogError("[PoolShark] No pool named " + name);
        return null;
      }

      if (!_instance._pools.TryGetValue(name, out List<GameObject> pool))
        _instance._pools[name] = pool = new List<GameObject>();

      Transform holder = parent ? parent : _instance.transform;
      GameObject go = pool.Find(o => o && !o.activeSelf);
      bool reused = go;

      if (reused)
      {
        go.transform.SetParent(holder, worldPositionStays);
      }
      else
      {
        go = Instantiate(prefab, holder);
        pool.Add(go);
      }

      go.transform.position = position;
      go.SetActive(true);

      // A new object gets its first OnSpawned from its own Start.
      IPoolBait bait = go.GetComponent<IPoolBait>();
      if (reused && bait != null)
        bait.OnSpawned();

      AudioSource source = go.GetComponent<AudioSource>();
      if (source)
      {
        source.Play();
        _instance.StartCoroutine(_instance.DespawnWhenPlayed(go, source));
      }

      return go;
    }

    public static void Despawn(GameObject go)
    {
      IPoolBait bait = go.GetComponent<IPoolBait>();
      if (bait != null)
        bait.OnDespawned();

      go.SetActive(false);
    }

    #endregion

    #region Private methods

    private IEnumerator DespawnWhenPlayed(GameObject go, AudioSource source)
    {
      while (source.isPlaying)
        yield return null;

      Despawn(go);
    }

    #endregion
  }
}
