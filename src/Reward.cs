using System.Xml.Serialization;

/// <summary>
/// One reward of an achievement: monies (value), a palette or baker (value is its ID), or a
/// trinket.
/// </summary>
public class Reward
{
  [XmlAttribute] public RewardType type;
  [XmlAttribute] public int value;
  [XmlAttribute] public TrinketType trinket;
}
