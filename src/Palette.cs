using System.Xml.Serialization;

/// <summary>
/// A colour palette of the data file; Index is the shader's palette number.
/// </summary>
public class Palette
{
  [XmlAttribute] public int ID;
  [XmlAttribute] public int Index;
  [XmlAttribute] public string Name;
  [XmlAttribute] public bool EarlyAccess;
  [XmlAttribute] public bool Unlocked;
}
