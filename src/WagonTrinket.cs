/*
 * Shows the trinket assigned to wagon slot index. Start loads the slot's saved ID for the current
 * user, with -1 when nothing is saved, and plays "Trinket" plus the type if that ID resolves,
 * hiding the sprite otherwise. Afterwards it follows WagonTrinketDisplay.onUpdate for the same
 * index.
 */
using System;
using UnityEngine;

public class WagonTrinket : MonoBehaviour
{
    public int index;
    public tk2dSpriteAnimator sprite;
    public int ID { get; protected set; }

    void OnEnable()
    {
        WagonTrinketDisplay.onUpdate += SetTrinket;
    }

    void OnDisable()
    {
        WagonTrinketDisplay.onUpdate -= SetTrinket;
    }

    protected virtual void Start()
    {
        ID = SD.Load<int>($"wagonTrinket{index}", SteamManager.Username, -1);
        var trinket = UserManager.GetTrinket(ID);
        sprite.gameObject.SetActive(trinket != null);
        if (trinket != null)
        {
            sprite.Play($"Trinket{trinket.Type}");
        }
    }

    void SetTrinket(int index, Trinket trinket)
    {
        // Every slot hears every update, so updates for other indexes are ignored.
        if (index == this.index)
        {
            sprite.gameObject.SetActive(trinket != null);
            if (sprite.gameObject.activeSelf)
            {
                sprite.Play($"Trinket{trinket.Type}");
            }
        }
    }
}
