/*
 * Builds one shared tk2dSpriteAnimation the first time Library is read and returns that same
 * instance afterwards. Clip names come from fixed lists, boss and suffix combinations, and the
 * names of BakerType and TrinketType. Each clip holds blank frames, and a few frames carry the
 * events listed in Events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The placeholder clips every animator of the host plays: the names the scripts play, blank frames.
/// Idle-like clips loop; the others play once, so that the scripts' completion handlers are reached.
/// </summary>
public static class Clips
{
  /// <summary>
  /// Null until Library is first read.
  /// </summary>
  static tk2dSpriteAnimation _library;

  /// <summary>
  /// Frames that raise an animation event: clip name, frame, event.
  /// </summary>
  static readonly (string clip, int frame, string info)[] Events =
  {
    ("DragonAttack", 3, "WindGust"),
    ("DragonWalk", 1, "Footstep"),
    ("DragonWalk", 3, "Footstep"),
  };

  public static tk2dSpriteAnimation Library
  {
    get
    {
      if (_library == null)
      {
        var names = new List<string> { "Default", "TrinketTeabags", "WagonMove", "WagonIdle", "CageSwing", "CageIdle", "FireIdle", "FireDead", "CS08HuntressAttack", "OldManTitleSleep",
          "Walk", "WalkBread", "Hit", "Speed", "Happy", "SpawnDrone" };
        // Five bosses times five suffixes adds 25 names.
        foreach (string boss in new[] { "OldMan", "Necromancer", "Dragon", "BreadEaterPlant", "IceMage" })
          foreach (string suffix in new[] { "Idle", "Walk", "Attack", "Dead", "Casting" })
            names.Add(boss + suffix);
        for (int i = 1; i <= 3; i++)
          names.AddRange(new[] { "NecromancerAttack" + i, "BreadDeathAttackF" + i, "BreadDeathIdleF" + i });
        // Adds five clips for each BakerType name. A new enum value gets its clips without further
        // edits here.
        foreach (string baker in Enum.GetNames(typeof(BakerType)))
          foreach (string suffix in new[] { "Idle", "TitleIdle", "Attack", "Dead", "Locked" })
            names.Add(baker + suffix);
        // Each trinket gets two clips: its bare name, and the same name prefixed with "Trinket",
        // which always loops.
        foreach (string trinket in Enum.GetNames(typeof(TrinketType)))
          names.AddRange(new[] { trinket, "Trinket" + trinket });
        var clips = new List<tk2dSpriteAnimationClip>();
        // Duplicate names are not filtered. A name that appears twice yields two clips with that
        // name.
        foreach (string name in names)
          clips.Add(Clip(name));
        _library = new tk2dSpriteAnimation { clips = clips.ToArray() };
      }
      return _library;
    }
  }

  static tk2dSpriteAnimationClip Clip(string name)
  {
    bool loop = name == "Default" || name.Contains("Idle") || name.Contains("Walk") || name.Contains("Move")
      || name.Contains("Swing") || name.Contains("Sleep") || name.Contains("Casting") || name.StartsWith("Trinket");
    // Looping clips get 4 frames and the others get 8. An event frame in Events must be below 4
    // for a looping clip, or the assignment below throws.
    var frames = new tk2dSpriteAnimationFrame[loop ? 4 : 8];
    for (int i = 0; i < frames.Length; i++)
      frames[i] = new tk2dSpriteAnimationFrame();
    foreach (var e in Events)
      if (e.clip == name)
        frames[e.frame] = new tk2dSpriteAnimationFrame { eventInfo = e.info, triggerEvent = true };
    // At 12 fps, an 8-frame once clip lasts about 0.67 s before it completes. A 4-frame loop
    // cycles every 0.33 s.
    return new tk2dSpriteAnimationClip
    {
      name = name,
      fps = 12,
      frames = frames,
      wrapMode = loop ? tk2dSpriteAnimationClip.WrapMode.Loop : tk2dSpriteAnimationClip.WrapMode.Once
    };
  }
}
