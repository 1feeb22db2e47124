using System.Collections.Generic;
using Data;
using UnityEngine;

/// <summary>
/// Serves the trinkets of its data file (database).
/// </summary>
public class TrinketManager : MonoBehaviour
{
  public TextAsset database;

  public static TrinketManager Instance { get; private set; }
  public List<Trinket> Trinkets { get; private set; }

  private void Awake()
  {
    Instance = this;
    Trinkets = DataFile.Load<List<Trinket>>(database);
  }

  public Trinket Get(int ID)
  {
    return Trinkets.Find(t => t.ID == ID);
  }

  public Trinket Get(TrinketType type)
  {
    return Trinkets.Find(t => t.Type == type);
  }

  /// <summary>
  /// The number of trinkets the shop sells (Price above 0).
  /// </summary>
  public int PurchasableTrinkets()
  {
    return Trinkets.FindAll(t => t.Price > 0).Count;
  }
}
