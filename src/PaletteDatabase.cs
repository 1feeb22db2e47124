/*
 * Reads the palette data file into Palettes, one entry per Palette element, kept by
 * PaletteManager.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Data;
using UnityEngine;

public class PaletteDatabase
{
  [XmlElement("Palette")] public List<Palette> Palettes = new List<Palette>();

  public static PaletteDatabase Load(TextAsset file)
  {
    return DataFile.Load<PaletteDatabase>(file);
  }
}
