/*
 * Queues unlock notifications and releases them one at a time through onUnlock. An item goes out
 * only when none is in progress, LoadManager is not loading, and the current scene name contains
 * MapZone. Enqueue adds the money rewards of visible achievements to RewardMonies, and ClearBusy
 * resets that total to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnlockManager : MonoBehaviour
{
    public delegate void UnlockEvent(UnlockedItem item);
    public static event UnlockEvent onUnlock = null;

    private Queue<UnlockedItem> _queue = new Queue<UnlockedItem>();
    private bool _busy = false;

    public static UnlockManager Instance { get; private set; }
    public static int RewardMonies { get; private set; }

    private void Awake()
    {
        Instance = this;
        RewardMonies = 0;
    }

    private void Update()
    {
        if(!_busy && !LoadManager.Instance.isLoading && LoadManager.Instance.CurrentScene.Contains("MapZone"))
        {
            if (_queue.Count > 0)
            {
                // _busy stays true until a listener calls ClearBusy, so at most one item is out at
                // a time.
                _busy = true;
                UnlockedItem item = _queue.Dequeue();

                onUnlock?.Invoke(item);
            }
        }
    }

    public void ClearBusy()
    {
        _busy = false;
        RewardMonies = 0;
    }

    public static void Enqueue(UnlockedItem item)
    {
        // Items that arrive before Awake sets Instance are dropped, and so are achievements whose
        // Visible flag is false.
        if(Instance)
        {
            if(item.Type == UnlockType.Achievement)
            {
                Achievement achievement = AchievementManager.Instance.Get(item.Name);
                if(achievement != null)
                {
                    if(!achievement.Visible)
                    {
                        return;
                    }

                    foreach(var reward in achievement.Rewards)
                    {
                        if(reward.type == RewardType.Monies)
                        {
                            RewardMonies += reward.value;
                        }
                    }
                }

            }

            Instance._queue.Enqueue(item);
        }
    }
}
