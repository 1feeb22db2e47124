/*
 * Describes one enemy entry of the XML data file. The copy constructor builds new Traits and
 * ComboKeys lists, so changing a copy's lists leaves the database entry alone.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// A customer, minion or boss of the data file. Health counts hits.
/// </summary>
public class Enemy
{
  [XmlAttribute] public int ID;
  [XmlAttribute] public EnemyType Type;
  [XmlAttribute] public string Name;
  [XmlAttribute] public string Description;
  [XmlAttribute] public int Health;
  [XmlAttribute] public Speed Speed;
  [XmlAttribute] public int PocketChange;
  [XmlAttribute] public int PayoutMonies;
  /// <summary>
  /// XmlSerializer reads a list of enums in an attribute as whitespace-separated enum names.
  /// </summary>
  [XmlAttribute] public List<TraitType> Traits = new List<TraitType>();
  [XmlAttribute] public List<ComboKey> ComboKeys = new List<ComboKey>();

  public Enemy() { }

  public Enemy(Enemy e)
  {
    ID = e.ID;
    Type = e.Type;
    Name = e.Name;
    Description = e.Description;
    Health = e.Health;
    Speed = e.Speed;
    PocketChange = e.PocketChange;
    PayoutMonies = e.PayoutMonies;
    Traits = new List<TraitType>(e.Traits);
    ComboKeys = new List<ComboKey>(e.ComboKeys);
  }
}
