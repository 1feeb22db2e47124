using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serves the palettes of its data file (database).
/// </summary>
public class PaletteManager : MonoBehaviour
{
  public TextAsset database;

  public static PaletteManager Instance { get; private set; }
  public List<Palette> Palettes { get { return _database.Palettes; } }

  private PaletteDatabase _database;

  private void Awake()
  {
    Instance = this;
    _database = PaletteDatabase.Load(database);
  }

  /// <summary>
  /// The palette with this ID, or null (for example for -1).
  /// </summary>
  public Palette Get(int ID)
  {
    return Palettes.Find(p => p.ID == ID);
  }

  /// <summary>
  /// The palettes the palette list shows: all of them.
  /// </summary>
  public List<Palette> ActivePalettes()
  {
    return new List<Palette>(Palettes);
  }
}
