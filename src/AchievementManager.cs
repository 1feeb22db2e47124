/*
 * Keeps the achievement list loaded from a text asset and decides when each achievement is
 * granted, passing grants and progress values to UserManager. Earned IDs come from SD.LoadList
 * under the key "achievementIndex" for SteamManager.Username, and the checks that skip earned
 * achievements read that list fresh on each call. A game-over event starts a coroutine that tests
 * map-based achievements one per frame. Other game code calls the public Check methods for
 * rewards, counters, collections and combined achievements.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TordaVio;

public class AchievementManager : MonoBehaviour
{
    // PUBLIC MEMBERS

    public TextAsset database;

    /// Accessors

    public static AchievementManager Instance { get; private set; }
    /// <summary>
    /// Returns the database's own list rather than a new one, so changes made through it are seen
    /// by every later lookup and check.
    /// </summary>
    public List<Achievement> Achievements { get { return _database.Achievements; } }

    
    // PRIVATE MEMBERS

    private AchievementDatabase _database;

    // METHODS

    void OnEnable()
    {
        GameManager.onGameOver += GameOverCheck;
    }

    void OnDisable()
    {
        GameManager.onGameOver -= GameOverCheck;
    }

    void Awake()
    {
        Instance = this;
        // Every Get, every check and the Achievements property read _database, so none of them may
        // run before this Awake has.
        _database = AchievementDatabase.Load(database);
    }

    void Update()
    {
        // Editor-only shortcut: pressing C calls DeleteAll, which saves an empty ID list. Outside
        // the editor, Update does nothing.
        if (Application.isEditor)
        {
            if (Input.GetKeyDown(KeyCode.C))
            {
                DeleteAll();
                return;
            }
            return;
        }
    }

    /// <summary>
    /// Builds a new list in the database's sorted order, with a new Achievement made from each
    /// visible entry. Entries that are not Visible are left out.
    /// </summary>
    public List<Achievement> ActiveAchievements()
    {
        List<Achievement> temp = new List<Achievement>();
        List<Achievement> all = _database.SortedAchievements();
        foreach (Achievement a in all)
        {
            if (!a.Visible) { continue; }
            temp.Add(new Achievement(a));
        }
        return temp;
    }

    /// <summary>
    /// Linear search that returns the first achievement with this ID, or null when none matches.
    /// The name and AchievementID overloads below use the same pattern.
    /// </summary>
    public Achievement Get(int ID)
    {
        foreach (Achievement a in _database.Achievements)
        {
            if (a.ID == ID) { return a; }
        }
        return null;
    }

    public Achievement Get(string name)
    {
        foreach (Achievement a in _database.Achievements)
        {
            // Both sides are lowercased, so "Abc" and "aBC" find the same entry.
            if (a.Name.ToLower() == name.ToLower()) { return a; }
        }
        return null;
    }

    public Achievement Get(AchievementID AID)
    {
        foreach (Achievement a in _database.Achievements)
        {
            if (a.AID == AID) { return a; }
        }
        return null;
    }

    void DeleteAll()
    {
        Debug.Log("Deleted achievements");
        // Saves an empty list for the current username, so every later check treats all
        // achievements as unearned. Steam-side achievements are not touched here.
        SD.Save<List<int>>("achievementIndex", new List<int>(), SteamManager.Username);
    }

    // Check Criteria

    void GameOverCheck(bool success, int rating, int breadSold, int breadTaken, int totalEnemies, int monies)
    {
        // The game-over arguments are ignored. Each game over rescans every achievement through
        // the coroutine.
        StartCoroutine(CheckForAchievements());
    }

    IEnumerator CheckForAchievements()
    {
        // The saved list is read only once, so achievements granted while the coroutine runs are
        // not seen by the skip test below.
        List<int> achievements = SD.LoadList<int>("achievementIndex", SteamManager.Username, new List<int>());
        foreach (Achievement a in Achievements)
        {
            // An achievement is skipped only when it is in the saved list and Steam already
            // reports it. If either side lacks it, its check runs again.
            if (achievements.Contains(a.ID) && UserManager.HasSteamAchievement(a.AID.ToString())) { continue; }
            // Each case ties one achievement to one map ID written as zone, "M", index. Unlock
            // achievements go through CheckLevelUnlocked and completion ones through
            // CheckLevelComplete. Achievements without a case do nothing in this pass.
            switch (a.AID)
            {
                case AchievementID.FIRST_STEPS:
                    {
                        CheckLevelComplete(a, "Z1M5");
                        break;
                    }
                case AchievementID.HIDDEN_UNLOCK_EASTER:
                    {
                        CheckLevelUnlocked(a, "Z1M11");
                        break;
                    }
                case AchievementID.HIDDEN_COMPLETE_EASTER:
                    {
                        CheckLevelComplete(a, "Z1M11");
                        break;
                    }
                case AchievementID.HIDDEN_UNLOCK_STPATTY:
                    {
                        CheckLevelUnlocked(a, "Z1M12");
                        break;
                    }
                case AchievementID.HIDDEN_COMPLETE_STPATTY:
                    {
                        CheckLevelComplete(a, "Z1M12");
                        break;
                    }
                case AchievementID.HIDDEN_UNLOCK_CASTLE:
                    {
                        CheckLevelUnlocked(a, "Z2M11");
                        break;
                    }
                case AchievementID.HIDDEN_COMPLETE_CASTLE:
                    {
                        CheckLevelComplete(a, "Z2M11");
                        break;
                    }
                case AchievementID.HIDDEN_UNLOCK_BLACKHOLE:
                    {
                        CheckLevelUnlocked(a, "Z2M12");
                        break;
                    }
                case AchievementID.HIDDEN_COMPLETE_BLACKHOLE:
                    {
                        CheckLevelComplete(a, "Z2M12");
                        break;
                    }
                case AchievementID.BAKER_CAT:
                    {
                        CheckLevelComplete(a, "Z2M5");
                        break;
                    }
                case AchievementID.HIDDEN_UNLOCK_HALLOWEEN:
                    {
                        CheckLevelUnlocked(a, "Z3M11");
                        break;
                    }
                case AchievementID.HIDDEN_COMPLETE_HALLOWEEN:
                    {
                        CheckLevelComplete(a, "Z3M11");
                        break;
                    }
                case AchievementID.HIDDEN_UNLOCK_CATACOMB:
                    {
                        CheckLevelUnlocked(a, "Z3M12");
                        break;
                    }
                case AchievementID.HIDDEN_COMPLETE_CATACOMB:
                    {
                        CheckLevelComplete(a, "Z3M12");
                        break;
                    }
                case AchievementID.HIDDEN_UNLOCK_CHRISTMAS:
                    {
                        CheckLevelUnlocked(a, "Z4M11");
                        break;
                    }
                case AchievementID.HIDDEN_COMPLETE_CHRISTMAS:
                    {
                        CheckLevelComplete(a, "Z4M11");
                        break;
                    }
                case AchievementID.HIDDEN_UNLOCK_VALENTINE:
                    {
                        CheckLevelUnlocked(a, "Z4M12");
                        break;
                    }
                case AchievementID.HIDDEN_COMPLETE_VALENTINE:
                    {
                        CheckLevelComplete(a, "Z4M12");
                        break;
                    }
                case AchievementID.JACK_FROST:
                    {
                        CheckLevelComplete(a, "Z4M5");
                        break;
                    }
                case AchievementID.HUNTRESS:
                    {
                        CheckLevelComplete(a, "Z3M5");
                        break;
                    }
                case AchievementID.HIDDEN_UNLOCK_MOON:
                    {
                        CheckLevelUnlocked(a, "Z5M11");
                        break;
                    }
                case AchievementID.HIDDEN_COMPLETE_MOON:
                    {
                        CheckLevelComplete(a, "Z5M11");
                        break;
                    }
                case AchievementID.HIDDEN_UNLOCK_CANTINA:
                    {
                        CheckLevelUnlocked(a, "Z5M12");
                        break;
                    }
                case AchievementID.HIDDEN_COMPLETE_CANTINA:
                    {
                        CheckLevelComplete(a, "Z5M12");
                        break;
                    }
                case AchievementID.ANGEL:
                    {
                        CheckLevelComplete(a, "Z5M5");
                        break;
                    }
                case AchievementID.BREAD_VOID:
                    {
                        CheckLevelComplete(a, "Z5M10");
                        break;
                    }
            }
            // Waits one frame per achievement, so a list of 60 entries takes about 60 frames to
            // scan rather than running every check in a single frame.
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Applies the rewards of every achievement in the saved list, skipping IDs that match no
    /// achievement or have no rewards. Baker and palette rewards are looked up by r.value and
    /// passed with true; trinkets are looked up by r.trinket and passed with false.
    /// </summary>
    public void CheckRewards()
    {
        List<int> achievements = SD.LoadList<int>("achievementIndex", SteamManager.Username, new List<int>());
        foreach (int i in achievements)
        {
            Achievement a = Get(i);
            if (a == null) { continue; }
            if (a.Rewards.Count <= 0) { continue; }
            foreach (Reward r in a.Rewards)
            {
                switch (r.type)
                {
                    case RewardType.Baker: { UserManager.UnlockBaker(BakerManager.Instance.Get(r.value), true); break; }
                    case RewardType.Palette: { UserManager.UnlockPalette(PaletteManager.Instance.Get(r.value), true); break; }
                    case RewardType.Trinket: { UserManager.UnlockTrinket(TrinketManager.Instance.Get(r.trinket), false); break; }
                }
            }
        }
    }

    /// <summary>
    /// Runs the baker and palette checks first, then loads the saved list and grants the combined
    /// achievements: 59 when IDs 10 to 14 are all saved, 60 for IDs 5 to 9, 66 for IDs 0 to 4, and
    /// 61 through CheckAllBonus. Each one is granted again if it is missing from the saved list or
    /// from Steam.
    /// </summary>
    public void CheckLargeAchievements()
    {
        CheckBakerProgress();
        CheckPalettes();

        List<int> achievements = SD.LoadList<int>("achievementIndex", SteamManager.Username, new List<int>());

        if (achievements.Contains(10) && achievements.Contains(11) && achievements.Contains(12) && achievements.Contains(13) && achievements.Contains(14))
        {
            Achievement a = Get(59);
            if (a != null) { if (!achievements.Contains(a.ID) || !UserManager.HasSteamAchievement(a.AID.ToString())) { UserManager.GetAchievement(a); } }
        }

        if (achievements.Contains(5) && achievements.Contains(6) && achievements.Contains(7) && achievements.Contains(8) && achievements.Contains(9))
        {
            Achievement a = Get(60);
            if (a != null) { if (!achievements.Contains(a.ID) || !UserManager.HasSteamAchievement(a.AID.ToString())) { UserManager.GetAchievement(a); } }
        }

        Achievement all = Get(61);
        if (all != null) { if (!achievements.Contains(all.ID) || !UserManager.HasSteamAchievement(all.AID.ToString())) { CheckAllBonus(Get(61)); } }

        if (achievements.Contains(0) && achievements.Contains(1) && achievements.Contains(2) && achievements.Contains(3) && achievements.Contains(4))
        {
            Achievement a = Get(66);
            if (a != null) { if (!achievements.Contains(a.ID) || !UserManager.HasSteamAchievement(a.AID.ToString())) { UserManager.GetAchievement(a); } }
        }


        // Final pass: for each saved achievement whose AID string UserManager does not report as
        // held on Steam, calls GetSteamAchievement with that string.
        foreach (int i in achievements)
        {
            Achievement a = Get(i);
            if (a != null)
            {
                if (!UserManager.HasSteamAchievement(a.AID.ToString()))
                {
                    UserManager.GetSteamAchievement(a.AID.ToString());
                }
            }
        }
    }

    /// <summary>
    /// Grants an unlock achievement when two things hold. First, the map's played flag is set, for
    /// example under "Z1M11_wasPlayed". Second, the map's unlock rule holds. A missing required map
    /// counts as met. A missing MapManager or a missing map grants nothing.
    /// </summary>
    void CheckLevelUnlocked(Achievement achievement, string mapID)
    {
        if (SD.Load<bool>(mapID + "_wasPlayed", SteamManager.Username, false))
        {
            if (MapManager.Instance)
            {
                Map m = MapManager.Instance.Get(mapID);
                bool checkComplete = true;
                if (m != null)
                {
                    Map p = MapManager.Instance.Get(m.RequiredMap);
                    if (p != null)
                    {
                        // With RequiredRating 2 and RequiresPerfect false, a required map rated 2
                        // passes and one rated 1 fails. With RequiresPerfect true, the required
                        // map must also be isPerfect.
                        checkComplete = p.Rating >= m.RequiredRating && (m.RequiresPerfect ? p.isPerfect : true);
                    }
                    if (checkComplete)
                    {
                        UserManager.GetAchievement(achievement);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Grants the achievement once the map has any rating above zero. A missing MapManager or map
    /// grants nothing.
    /// </summary>
    void CheckLevelComplete(Achievement achievement, string mapID)
    {
        if (MapManager.Instance)
        {
            Map m = MapManager.Instance.Get(mapID);
            if (m != null)
            {
                if (m.Rating > 0)
                {
                    UserManager.GetAchievement(achievement);
                }
            }
        }
    }

    // Progress Updates

    public void CheckMoniesProgress(int amount)
    {
        // Achievements already saved are skipped. Each of the three listed money achievements that
        // remains receives the same amount through SetAchievementProgress.
        List<int> achievements = SD.LoadList<int>("achievementIndex", SteamManager.Username, new List<int>());
        foreach (Achievement a in Achievements)
        {
            if (achievements.Contains(a.ID)) { continue; }
            switch (a.AID)
            {
                case AchievementID.ERIC_BREAD:
                case AchievementID.EXPERT_BUSYNESS:
                case AchievementID.PRO_BUSYNESS:
                    UserManager.SetAchievementProgress(a, amount);
                    break;
            }
        }
    }

    public void CheckBreadProgress(int amount)
    {
        // Same pattern as the money counter, applied to the five bread achievements listed.
        List<int> achievements = SD.LoadList<int>("achievementIndex", SteamManager.Username, new List<int>());
        foreach (Achievement a in Achievements)
        {
            if (achievements.Contains(a.ID)) { continue; }
            switch (a.AID)
            {
                case AchievementID.NEEDY_KITTIES:
                case AchievementID.BREAD_EXPERT:
                case AchievementID.BREAD_PRO:
                case AchievementID.BREAD_NOVICE:
                case AchievementID.NOT_STARVING:
                    UserManager.SetAchievementProgress(a, amount);
                    break;
            }
        }
    }

    public void CheckKOProgress(int amount)
    {
        // Same pattern again, for the five knockout achievements listed.
        List<int> achievements = SD.LoadList<int>("achievementIndex", SteamManager.Username, new List<int>());
        foreach (Achievement a in Achievements)
        {
            if (achievements.Contains(a.ID)) { continue; }
            switch (a.AID)
            {
                case AchievementID.BECOME_VET:
                case AchievementID.PRO_PATROL:
                case AchievementID.EXPERT_BODY_GUARD:
                case AchievementID.BECOME_BAD:
                case AchievementID.NOT_YOUR_BREAD:
                    UserManager.SetAchievementProgress(a, amount);
                    break;
            }
        }
    }

    /// <summary>
    /// Grants ALL_TRINKETS when the user's trinket count reaches the number TrinketManager reports
    /// as purchasable. For example, 12 owned against 12 purchasable grants it and 11 does not.
    /// Nothing happens once its ID is saved.
    /// </summary>
    public void CheckTrinketProgress()
    {
        List<int> achievements = SD.LoadList<int>("achievementIndex", SteamManager.Username, new List<int>());
        Achievement a = Get(AchievementID.ALL_TRINKETS);
        if (a != null)
        {
            if (!achievements.Contains(a.ID))
            {
                int owned = UserManager.TrinketCount();
                int purchasable = TrinketManager.Instance.PurchasableTrinkets();
                if (owned >= purchasable)
                {
                    UserManager.GetAchievement(a);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Grants BAKERS_UNLOCKED when it is not yet saved and UserManager reports every baker
    /// unlocked.
    /// </summary>
    public void CheckBakerProgress()
    {
        List<int> achievements = SD.LoadList<int>("achievementIndex", SteamManager.Username, new List<int>());
        Achievement a = Get(AchievementID.BAKERS_UNLOCKED);
        if (a != null)
        {
            if (!achievements.Contains(a.ID) && UserManager.UnlockedAllBakers())
            {
                UserManager.GetAchievement(a);
                return;
            }
        }
    }

    /// <summary>
    /// Zone completion is judged by one map alone: the map whose ID is the zone's string form
    /// followed by "M10" must have a rating above zero.
    /// </summary>
    public void CheckZoneCompleted(Achievement achievement, Zone zone)
    {
        Map m = MapManager.Instance.Get(zone + "M10");
        if (m != null)
        {
            if (m.Rating > 0)
            {
                UserManager.GetAchievement(achievement);
            }
        }
    }

    /// <summary>
    /// Maps 1 to 12 of the zone must all exist and be rated at least 3. The loop stops at the first
    /// missing or lower-rated map, so a single map rated 2 blocks the grant.
    /// </summary>
    public void CheckZoneThreeStar(Achievement achievement, Zone zone)
    {
        bool testAll = true;
        for (int i = 1; i <= 12; i++)
        {
            Map m = MapManager.Instance.Get(zone + "M" + i);
            if (m != null)
            {
                if (m.Rating < 3) { testAll = false; break; }
            }
            else { testAll = false; break; }
        }
        if (testAll)
        {
            UserManager.GetAchievement(achievement);
        }
    }

    /// <summary>
    /// Same scan as CheckZoneThreeStar, but every one of the twelve maps must be isPerfect.
    /// </summary>
    public void CheckZonePerfect(Achievement achievement, Zone zone)
    {
        bool testAll = true;
        for (int i = 1; i <= 12; i++)
        {
            Map m = MapManager.Instance.Get(zone + "M" + i);
            if (m != null)
            {
                if (!m.isPerfect) { testAll = false; break; }
            }
            else { testAll = false; break; }
        }
        if (testAll)
        {
            UserManager.GetAchievement(achievement);
        }
    }

    /// <summary>
    /// Tests the unlock rule of maps 11 and 12 in each of zones 1 to 5, using the same rule as
    /// CheckLevelUnlocked but without the played flag. Unlike the zone checks, a map that is not
    /// found is skipped rather than failing the test. Nothing happens without a MapManager.
    /// </summary>
    void CheckAllBonus(Achievement achievement)
    {
        if (MapManager.Instance)
        {
            List<string> testMaps = new List<string>();
            testMaps.Add("Z1M11");
            testMaps.Add("Z1M12");
            testMaps.Add("Z2M11");
            testMaps.Add("Z2M12");
            testMaps.Add("Z3M11");
            testMaps.Add("Z3M12");
            testMaps.Add("Z4M11");
            testMaps.Add("Z4M12");
            testMaps.Add("Z5M11");
            testMaps.Add("Z5M12");
            bool testAll = true;
            foreach (string s in testMaps)
            {
                Map m = MapManager.Instance.Get(s);
                if (m != null)
                {
                    Map p = MapManager.Instance.Get(m.RequiredMap);
                    bool checkComplete = true;
                    if (p != null)
                    {
                        checkComplete = p.Rating >= m.RequiredRating && (m.RequiresPerfect ? p.isPerfect : true);
                    }
                    if (!checkComplete) { testAll = false; break; }
                }
            }
            if (testAll)
            {
                UserManager.GetAchievement(achievement);
            }
        }
    }

    public void CheckPalettes()
    {
        List<int> achievements = SD.LoadList<int>("achievementIndex", SteamManager.Username, new List<int>());

        Achievement achievement = Get(AchievementID.ALL_PALETTES);
        // Granted only when it is not yet saved and UserManager reports all palettes unlocked.
        if (achievement != null) { if (!achievements.Contains(achievement.ID) && UserManager.UnlockedAllPalettes()) { UserManager.GetAchievement(achievement); } }
    }

    public void CheckCustomers()
    {
        List<int> achievements = SD.LoadList<int>("achievementIndex", SteamManager.Username, new List<int>());

        Achievement achievement = Get(AchievementID.ALL_CUSTOMERS);
        // Granted only when it is not yet saved and UserManager reports every enemy discovered.
        if (achievement != null) { if (!achievements.Contains(achievement.ID) && UserManager.DiscoveredAllEnemies()) { UserManager.GetAchievement(achievement); } }
    }
}
