/*
 * Holds the achievements that DataFile.Load reads from the XML data file, one Achievement element
 * each. SortedAchievements sorts a new copy by ID, so the Achievements list itself stays in file
 * order.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Data;
using UnityEngine;

public class AchievementDatabase
{
  [XmlElement("Achievement")] public List<Achievement> Achievements = new List<Achievement>();

  public static AchievementDatabase Load(TextAsset file)
  {
    return DataFile.Load<AchievementDatabase>(file);
  }

  /// <summary>
  /// The achievements in ID order.
  /// </summary>
  public List<Achievement> SortedAchievements()
  {
    List<Achievement> sorted = new List<Achievement>(Achievements);
    sorted.Sort((a, b) => a.ID.CompareTo(b.ID));
    return sorted;
  }
}
