/*
 * Shows a pausing info window for each customer on the current map that is not in the user's saved
 * customerIndex list, one customer at a time. Start builds a queue from the map's spawn order and
 * then its boss. Update dequeues the next entry whenever no load is running and the game is
 * unpaused. Showing an entry pauses time and registers a window with WindowManager. HideWindow,
 * reached by Cancel or by an outside call, reverses both.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewCustomerModal : MonoBehaviour
{
    public GameObject containerWindow;
    public tk2dTextMesh labelName;
    public tk2dTextMesh labelDescription;
    public KeyComboDisplay combo;
    public tk2dSprite sprite;

    private UIKeys _keys;

    private Queue<Enemy> _queue = new Queue<Enemy>();

    void Start()
    {
        _keys = UIKeys.Create();
        containerWindow.SetActive(false);

        // Setup list of new customers
        Map map = MapManager.Instance.CurrentMap;
        var userIndex = SD.LoadList<int>("customerIndex", SteamManager.Username, new List<int>());
        // Records the types already queued, so a type that appears several times in the spawn
        // order is queued once; the boss check below does not consult it.
        var cache = new List<EnemyType>();
        foreach (EnemySpawn spawn in map.SpawnOrder)
        {
            Enemy enemy = EnemyManager.Instance.Get(spawn.Type);
            // Duplicate check, if it's already in the queue
            if (enemy != null && !userIndex.Contains(enemy.ID) && !cache.Contains(enemy.Type))
            {
                _queue.Enqueue(enemy);
                cache.Add(enemy.Type);
            }
        }

        // Boss
        if (map.BossID > -1)
        {
            Enemy enemy = EnemyManager.Instance.Get(map.BossID);
            if (enemy != null && !userIndex.Contains(enemy.ID))
            {
                _queue.Enqueue(enemy);
            }
        }
    }

    void Update()
    {
        // Showing a customer pauses the game, so this pause check makes the next queued entry wait
        // until the current window is hidden.
        if (!LoadManager.Instance || !LoadManager.Instance.isLoading)
        {
            if (_queue.Count > 0 && !TimeManager.isPaused)
            {
                ShowNewCustomer(_queue.Dequeue());
            }
        }

        if (containerWindow.activeSelf && _keys.Cancel.WasPressed)
        {
            HideWindow();
        }
    }

    void ShowNewCustomer(Enemy enemy)
    {
        TimeManager.Instance.TogglePausedNoMenu();
        containerWindow.SetActive(true);
        combo.Set(enemy);
        labelName.text = enemy.Name.ToUpper();
        labelDescription.text = enemy.Description.ToUpper();

        sprite.SetSprite(enemy.Type + "/Index");
        WindowManager.Instance.AddWindow();
    }

    public void HideWindow()
    {
        TimeManager.Instance.TogglePausedNoMenu();
        containerWindow.SetActive(false);
        WindowManager.Instance.RemoveWindow();
    }
}
