/*
 * Reads the map data file into Maps, one entry per Map element, for MapManager.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Data;
using UnityEngine;

public class MapDatabase
{
  [XmlElement("Map")] public List<Map> Maps = new List<Map>();

  public static MapDatabase Load(TextAsset file)
  {
    return DataFile.Load<MapDatabase>(file);
  }
}
