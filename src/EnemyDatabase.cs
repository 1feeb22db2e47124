/*
 * Holds the enemies that DataFile.Load reads from the XML data file, one Enemy element each.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Data;
using UnityEngine;

public class EnemyDatabase
{
  [XmlElement("Enemy")] public List<Enemy> Enemies = new List<Enemy>();

  public static EnemyDatabase Load(TextAsset file)
  {
    return DataFile.Load<EnemyDatabase>(file);
  }
}
