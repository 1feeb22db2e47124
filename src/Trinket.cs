using System.Xml.Serialization;

/// <summary>
/// A trinket of the data file; a Price of 0 means it is not sold.
/// </summary>
public class Trinket
{
  [XmlAttribute] public int ID;
  [XmlAttribute] public TrinketType Type;
  [XmlAttribute] public string Name;
  [XmlAttribute] public int Price;
}
