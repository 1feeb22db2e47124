using System.Xml.Serialization;

/// <summary>
/// A baker of the data file; ID, list position and (int)Type are equal.
/// </summary>
public class Baker
{
  [XmlAttribute] public int ID;
  [XmlAttribute] public BakerType Type;
  [XmlAttribute] public string Name;
  [XmlAttribute] public bool EarlyAccess;
  [XmlAttribute] public bool Unlocked;
}
