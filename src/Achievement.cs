using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// An achievement of the data file. Progress achievements have a Steam stat (SID), a goal
/// (StatValue) and the save key of their progress (InternalStat).
/// </summary>
public class Achievement
{
  [XmlAttribute] public int ID;
  [XmlAttribute] public AchievementID AID;
  [XmlAttribute] public string Name;
  [XmlAttribute] public string Description;
  [XmlAttribute] public string Icon;
  [XmlAttribute] public bool Visible = true;
  [XmlAttribute] public SteamID SID;
  [XmlAttribute] public int StatValue;
  [XmlAttribute] public string InternalStat;
  [XmlElement("Reward")] public List<Reward> Rewards = new List<Reward>();

  public Achievement() { }

  public Achievement(Achievement a)
  {
    ID = a.ID;
    AID = a.AID;
    Name = a.Name;
    Description = a.Description;
    Icon = a.Icon;
    Visible = a.Visible;
    SID = a.SID;
    StatValue = a.StatValue;
    InternalStat = a.InternalStat;
    Rewards = new List<Reward>(a.Rewards);
  }
}
