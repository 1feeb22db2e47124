/*
 * Adds selection to a trinket slot. While its navigator is selected, left and right step the ID,
 * save it for the current user and broadcast onUpdate. Every WagonTrinket with this index follows
 * that broadcast, this one included through its inherited subscription.
 */
using UnityEngine;

public class WagonTrinketDisplay : WagonTrinket
{
    public delegate void DecorationEvent(int index, Trinket trinket);
    public static event DecorationEvent onUpdate;

    UIKeys _keys;
    UINavigator _nav;

    protected override void Start()
    {
        // The base loads the saved ID first, so stepping starts from it.
        base.Start();
        _nav = GetComponent<UINavigator>();
        _keys = UIKeys.Create();
    }

    void Update()
    {
        if (_nav.isSelected)
        {
            if (_keys.NavLeft.WasPressed)
            {
                SetPrevious();
            }
            if (_keys.NavRight.WasPressed)
            {
                SetNext();
            }
        }
    }

    public void SetNext()
    {
        ID++;
        var trinket = UserManager.GetTrinket(ID);
        // Any ID that resolves to no trinket wraps to -1, and null is still broadcast, so the slot
        // shows empty.
        if (trinket == null)
        {
            ID = -1;
        }
        SD.Save($"wagonTrinket{index}", ID, SteamManager.Username);
        onUpdate?.Invoke(index, trinket);
    }

    public void SetPrevious()
    {
        ID--;
        // Stepping back from -1 reaches -2 and wraps to the last index: with 3 trinkets, going
        // backward from -1 gives 2.
        if (ID <= -2)
        {
            ID = UserManager.TrinketCount() - 1;
        }
        var trinket = UserManager.GetTrinket(ID);
        SD.Save($"wagonTrinket{index}", ID, SteamManager.Username);
        onUpdate?.Invoke(index, trinket);
    }
}
