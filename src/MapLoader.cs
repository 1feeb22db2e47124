/*
 * Decides which scene opens once loading finishes. It waits for any LoadManager load, reads the
 * stored zone index, checks zone achievements and unlocks that zone's palette. It then loads the
 * first unwatched cutscene whose trigger level is complete, or else the zone's map scene. Scenes
 * load through LoadManager when one exists and through SceneManager otherwise. Zone indices are
 * zero-based positions in maps, so index 0 pairs with Zone.Z1 in the achievement checks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MapLoader : MonoBehaviour
{
    public List<string> maps;

    private IEnumerator Start()
    {
        // Wait for load complete
        while (LoadManager.Instance && LoadManager.Instance.isLoading)
        {
            // With no LoadManager the loop is skipped; otherwise it yields one frame at a time
            // until isLoading turns false.
            yield return new WaitForEndOfFrame();
        }

        // The currentZone value is clamped into the list: with five maps, 7 becomes 4 and -2
        // becomes 0. maps needs at least one entry, since an empty list clamps to -1 and maps[-1]
        // throws.
        int current = Mathf.Clamp(SD.Load("currentZone", SteamManager.Username, 0), 0, maps.Count - 1);

        // Both run before any scene load, so their unlocks are already queued in UnlockManager.
        // UnlockManager shows them once a scene whose name contains MapZone is current.
        CheckAchievements(current);
        UnlockZonePalette(current);

        // A loaded cutscene replaces the zone map for this pass.
        if (!CheckCutscenes())
        {
            // Display current zone
            if (LoadManager.Instance)
            {
                LoadManager.Instance.LoadScene(maps[current]);
            }
            else
            {
                SceneManager.LoadScene(maps[current]);
            }
        }
    }

    private bool CheckCutscenes()
    {
        string cutscene = "";

        // Checked in a fixed order, and the first match wins, so at most one cutscene loads per
        // call. If Z1M5 and Z1M10 are both rated and neither watched flag is set, Cutscene02 loads
        // and Cutscene04 is not chosen this time.
        if(CheckLevelComplete("Z1M5") && !SD.Load("watched_Cutscene02", SteamManager.Username, false))
        {
            cutscene = "Cutscene02";
        }
        else if (CheckLevelComplete("Z1M10") && !SD.Load("watched_Cutscene04", SteamManager.Username, false))
        {
            cutscene = "Cutscene04";
        }
        else if (CheckLevelComplete("Z2M5") && !SD.Load("watched_Cutscene05", SteamManager.Username, false))
        {
            cutscene = "Cutscene05";
        }
        else if (CheckLevelComplete("Z2M10") && !SD.Load("watched_Cutscene07", SteamManager.Username, false))
        {
            cutscene = "Cutscene07";
        }
        else if (CheckLevelComplete("Z3M5") && !SD.Load("watched_Cutscene08", SteamManager.Username, false))
        {
            cutscene = "Cutscene08";
        }
        else if (CheckLevelComplete("Z3M10") && !SD.Load("watched_Cutscene10", SteamManager.Username, false))
        {
            cutscene = "Cutscene10";
        }
        else if (CheckLevelComplete("Z4M5") && !SD.Load("watched_Cutscene11", SteamManager.Username, false))
        {
            cutscene = "Cutscene11";
        }
        else if (CheckLevelComplete("Z4M10") && !SD.Load("watched_Cutscene13", SteamManager.Username, false))
        {
            cutscene = "Cutscene13";
        }
        else if (CheckLevelComplete("Z5M5") && !SD.Load("watched_Cutscene14", SteamManager.Username, false))
        {
            cutscene = "Cutscene14";
        }
        else if (CheckLevelComplete("Z5M10") && !SD.Load("watched_Cutscene16", SteamManager.Username, false))
        {
            cutscene = "Cutscene16";
        }

        if(cutscene.Length > 0)
        {
            if (LoadManager.Instance)
            {
                LoadManager.Instance.LoadScene(cutscene);
            }
            else
            {
                SceneManager.LoadScene(cutscene);
            }
        }
        // True tells Start that a scene load has already been requested.
        return cutscene.Length > 0;
    }

    private bool CheckLevelComplete(string mapID)
    {
        if (MapManager.Instance)
        {
            Map map = MapManager.Instance.Get(mapID);
            // Any rating above zero counts as complete. A missing MapManager or map counts as
            // incomplete.
            if(map != null && map.Rating > 0)
            {
                return true;
            }
        }
        return false;
    }

    private void UnlockZonePalette(int zone)
    {
        if (PaletteManager.Instance && SettingsManager.Instance)
        {
            int paletteIndex = -1;
            // Zones 1 to 4 each name a palette index. Zone 0 and any other value keep -1, which is
            // still passed to Get. UnlockPalette returns false for a null palette.
            switch (zone)
            {
                case 1:
                    paletteIndex = 13;
                    break;
                case 2:
                    paletteIndex = 16;
                    break;
                case 3:
                    paletteIndex = 3;
                    break;
                case 4:
                    paletteIndex = 20;
                    break;
            }

            Palette palette = PaletteManager.Instance.Get(paletteIndex);

            // UnlockPalette returns true only the first time a palette is added, so the auto-equip
            // happens once per palette.
            if(UserManager.UnlockPalette(palette))
            {
                // Auto equip new palettes
                SettingsManager.Instance.SetPalette(palette.Index, true);
            }
        }
    }

    // Check completion achievements
    private void CheckAchievements(int zone)
    {
        if(AchievementManager.Instance)
        {
            // Zone 0 or 1 goes to Check1or2, 2 to Check2or3, 3 to Check3or4 and 4 to Check4or5.
            // Each helper then runs the branch for that exact zone.
            if(zone == 0 || zone == 1)
            {
                Check1or2(zone);
            }
            else if(zone == 1 || zone == 2)
            {
                Check2or3(zone);
            }
            else if (zone == 2 || zone == 3)
            {
                Check3or4(zone);
            }
            else if (zone == 3 || zone == 4)
            {
                Check4or5(zone);
            }


            // These run for every zone, including values the chain above does not match.
            AchievementManager.Instance.CheckLargeAchievements();
            AchievementManager.Instance.CheckRewards();
        }
    }

    private void Check1or2(int zone)
    {
        // Zone index 0 is Zone.Z1. The completion, three-star and perfect checks each get their
        // matching achievement record.
        if(zone == 0)
        {
            AchievementManager.Instance.CheckZoneCompleted(AchievementManager.Instance.Get(AchievementID.ZONE_COMPLETE_1), Zone.Z1);
            AchievementManager.Instance.CheckZoneThreeStar(AchievementManager.Instance.Get(AchievementID.ZONE_3STAR_1), Zone.Z1);
            AchievementManager.Instance.CheckZonePerfect(AchievementManager.Instance.Get(AchievementID.ZONE_PERFECT_1), Zone.Z1);
        }
        else if(zone == 1)
        {
            AchievementManager.Instance.CheckZoneCompleted(AchievementManager.Instance.Get(AchievementID.ZONE_COMPLETE_2), Zone.Z2);
            AchievementManager.Instance.CheckZoneThreeStar(AchievementManager.Instance.Get(AchievementID.ZONE_3STAR_2), Zone.Z2);
            AchievementManager.Instance.CheckZonePerfect(AchievementManager.Instance.Get(AchievementID.ZONE_PERFECT_2), Zone.Z2);
            // Granted directly here, with no condition. GetAchievement does nothing when the ID is
            // already in achievementIndex, so later visits add no rewards.
            UserManager.GetAchievement(AchievementManager.Instance.Get(35));
        }
    }

    private void Check2or3(int zone)
    {
        // Zone index 1 means Zone.Z2 here, with the same three checks and direct grant as in
        // Check1or2.
        if (zone == 1)
        {
            // 2
            AchievementManager.Instance.CheckZoneCompleted(AchievementManager.Instance.Get(AchievementID.ZONE_COMPLETE_2), Zone.Z2);
            AchievementManager.Instance.CheckZoneThreeStar(AchievementManager.Instance.Get(AchievementID.ZONE_3STAR_2), Zone.Z2);
            AchievementManager.Instance.CheckZonePerfect(AchievementManager.Instance.Get(AchievementID.ZONE_PERFECT_2), Zone.Z2);
            UserManager.GetAchievement(AchievementManager.Instance.Get(35));
        }
        else if(zone == 2)
        {
            // 3
            AchievementManager.Instance.CheckZoneCompleted(AchievementManager.Instance.Get(AchievementID.ZONE_COMPLETE_3), Zone.Z3);
            AchievementManager.Instance.CheckZoneThreeStar(AchievementManager.Instance.Get(AchievementID.ZONE_3STAR_3), Zone.Z3);
            AchievementManager.Instance.CheckZonePerfect(AchievementManager.Instance.Get(AchievementID.ZONE_PERFECT_3), Zone.Z3);
            UserManager.GetAchievement(AchievementManager.Instance.Get(40));
        }
    }

    private void Check3or4(int zone)
    {
        // Same pattern one zone further on: index 2 is Zone.Z3 and index 3 is Zone.Z4, each with
        // its own directly granted achievement.
        if (zone == 2)
        {
            // 3
            AchievementManager.Instance.CheckZoneCompleted(AchievementManager.Instance.Get(AchievementID.ZONE_COMPLETE_3), Zone.Z3);
            AchievementManager.Instance.CheckZoneThreeStar(AchievementManager.Instance.Get(AchievementID.ZONE_3STAR_3), Zone.Z3);
            AchievementManager.Instance.CheckZonePerfect(AchievementManager.Instance.Get(AchievementID.ZONE_PERFECT_3), Zone.Z3);
            UserManager.GetAchievement(AchievementManager.Instance.Get(40));
        }
        else if(zone == 3)
        {
            // 4
            AchievementManager.Instance.CheckZoneCompleted(AchievementManager.Instance.Get(AchievementID.ZONE_COMPLETE_4), Zone.Z4);
            AchievementManager.Instance.CheckZoneThreeStar(AchievementManager.Instance.Get(AchievementID.ZONE_3STAR_4), Zone.Z4);
            AchievementManager.Instance.CheckZonePerfect(AchievementManager.Instance.Get(AchievementID.ZONE_PERFECT_4), Zone.Z4);
            UserManager.GetAchievement(AchievementManager.Instance.Get(45));
        }
    }

    private void Check4or5(int zone)
    {
        // Index 3 is Zone.Z4 and index 4 is Zone.Z5, and each branch ends with its own direct
        // grant.
        if (zone == 3)
        {
            // 4
            AchievementManager.Instance.CheckZoneCompleted(AchievementManager.Instance.Get(AchievementID.ZONE_COMPLETE_4), Zone.Z4);
            AchievementManager.Instance.CheckZoneThreeStar(AchievementManager.Instance.Get(AchievementID.ZONE_3STAR_4), Zone.Z4);
            AchievementManager.Instance.CheckZonePerfect(AchievementManager.Instance.Get(AchievementID.ZONE_PERFECT_4), Zone.Z4);
            UserManager.GetAchievement(AchievementManager.Instance.Get(45));
        }
        else if(zone == 4)
        {
            // 5
            AchievementManager.Instance.CheckZoneCompleted(AchievementManager.Instance.Get(AchievementID.ZONE_COMPLETE_5), Zone.Z5);
            AchievementManager.Instance.CheckZoneThreeStar(AchievementManager.Instance.Get(AchievementID.ZONE_3STAR_5), Zone.Z5);
            AchievementManager.Instance.CheckZonePerfect(AchievementManager.Instance.Get(AchievementID.ZONE_PERFECT_5), Zone.Z5);
            UserManager.GetAchievement(AchievementManager.Instance.Get(52));
        }
    }
}
