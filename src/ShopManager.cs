using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controller of the Shop scene: fills the slots with the trinkets the player can still buy, opens
/// the tea-bag window on a tea-bag request, and goes back to the map.
/// </summary>
public class ShopManager : MonoBehaviour
{
  public List<UIShopItem> slots = new List<UIShopItem>();
  public UIShopItem teabagSlot;
  public UIShopTeabags teabagWindow;

  #region Unity methods

  private void OnEnable()
  {
    UIShopItem.onSelected += OnSelected;
    UIShopItem.onPurchase += OnPurchase;
  }

  private void OnDisable()
  {
    UIShopItem.onSelected -= OnSelected;
    UIShopItem.onPurchase -= OnPurchase;
  }

  /// <summary>
  /// The visit is saved for the map's new-items check. Slots left without a trinket show sold out.
  /// </summary>
  private void Start()
  {
    SD.Save<long>("shopVisit", DateTime.Now.Ticks, SteamManager.Username);

    int slot = 0;

    foreach (Trinket trinket in TrinketManager.Instance.Trinkets)
      if (slot < slots.Count && trinket.Price > 0 && !UserManager.HasTrinket(trinket.ID))
        slots[slot++].Set(trinket);

    for (; slot < slots.Count; slot++)
      slots[slot].Set(null);

    teabagSlot.SetTeabag();
  }

  #endregion

  #region Public methods

  public void Back()
  {
    LoadManager.Instance.LoadScene("MapLoader");
  }

  #endregion

  #region Private methods

  /// <summary>
  /// Only the selected slot keeps its buy button.
  /// </summary>
  private void OnSelected(UIShopItem item, Trinket trinket, bool teabag)
  {
    foreach (UIShopItem other in slots)
      if (other != item)
        other.Deselect();

    if (teabagSlot != item)
      teabagSlot.Deselect();
  }

  /// <summary>
  /// ID -1 is a slot's request for tea bags.
  /// </summary>
  private void OnPurchase(int ID, int cost)
  {
    if (ID == -1)
      teabagWindow.Show();
  }

  #endregion
}
