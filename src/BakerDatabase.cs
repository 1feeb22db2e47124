/*
 * Holds the bakers that DataFile.Load reads from the XML data file, one Baker element each.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Data;
using UnityEngine;

public class BakerDatabase
{
  [XmlElement("Baker")] public List<Baker> Bakers = new List<Baker>();

  public static BakerDatabase Load(TextAsset file)
  {
    return DataFile.Load<BakerDatabase>(file);
  }
}
