/*
 * Keeps the player's counters and unlock lists through SD calls keyed by name and
 * SteamManager.Username, reports achievements to Steam, and queues unlock notices with
 * UnlockManager. GetAchievement is the hub: it records a new achievement ID, sets the Steam
 * achievement and queues the notice. It then applies rewards through AddMonies, UnlockPalette,
 * UnlockBaker and UnlockTrinket. Each unlock helper adds an ID to its own list only once and sets
 * a matching new flag, so repeat calls change nothing.
 */
using System;
using Steamworks;
using System.Collections.Generic;
using UnityEngine;

public static class UserManager
{
    public static void AddTeabags(int amount)
    {
        // Read, add and write back with no clamp, so a negative amount lowers the count.
        int teabags = Teabags();
        teabags += amount;
        SD.Save("teabagCount", teabags, SteamManager.Username);
    }

    public static int ShopRestock
    {
        get
        {
            return 30;
        }
    }

    public static int Teabags()
    {
        return SD.Load("teabagCount", SteamManager.Username, 0);
    }

    public static void AddMonies(int amount)
    {
        // Add monies
        int value = SD.Load("monies", SteamManager.Username, 0);
        // Clamped at zero: 50 plus -80 stores 0, not -30. The lifetime total gets the same amount,
        // so negative amounts lower it as well.
        value = Mathf.Clamp(value + amount, 0, int.MaxValue);
        SD.Save("monies", value, SteamManager.Username);

        // Lifetime monies
        int lifetime = SD.Load("lifetimeMonies", SteamManager.Username, 0);
        lifetime = Mathf.Clamp(lifetime + amount, 0, int.MaxValue);
        SD.Save("lifetimeMonies", lifetime, SteamManager.Username);
        Debug.Log($"[UserManager] Lifetime Monies: {lifetime.ToString("N0")}");

        if(AchievementManager.Instance)
        {
            // Progress is checked against the lifetime total, not the spendable balance.
            AchievementManager.Instance.CheckMoniesProgress(lifetime);
        }
    }

    public static void TrackBread(int amount)
    {
        // Bread sold
        int value = SD.Load("lifetimeBreadSold", SteamManager.Username, 0);
        // Same running-total pattern as AddMonies; the new total goes to the bread progress check.
        value = Mathf.Clamp(value + amount, 0, int.MaxValue);
        SD.Save("lifetimeBreadSold", value, SteamManager.Username);

        if (AchievementManager.Instance)
        {
            AchievementManager.Instance.CheckBreadProgress(value);
        }
    }

    public static void TrackKOs(int amount)
    {
        int value = SD.Load("lifetimeEnemyKOs", SteamManager.Username, 0);
        value = Mathf.Clamp(value + amount, 0, int.MaxValue);
        SD.Save("lifetimeEnemyKOs", value, SteamManager.Username);

        if (AchievementManager.Instance)
        {
            AchievementManager.Instance.CheckKOProgress(value);
        }
    }

    public static bool SpendMonies(int amount)
    {
        int value = SD.Load("monies", SteamManager.Username, 0);
        // All or nothing: with 100 stored, spending 120 returns false and saves nothing. Spending
        // 60 stores 40 and returns true. Lifetime monies are untouched.
        if(value >= amount)
        {
            value -= amount;
            SD.Save("monies", value, SteamManager.Username);
            return true;
        }
        return false;
    }

    public static void DiscoverEnemy(Enemy enemy)
    {
        if (enemy == null)
        {
            return;
        }

        var customers = SD.LoadList("customerIndex", SteamManager.Username, new List<int>());

        // Only a first discovery saves the ID, sets newCustomers and triggers CheckCustomers.
        if (!customers.Contains(enemy.ID))
        {
            customers.Add(enemy.ID);
            SD.SaveList("customerIndex", customers, SteamManager.Username);

            SD.Save("newCustomers", true, SteamManager.Username);

            if(AchievementManager.Instance)
            {
                AchievementManager.Instance.CheckCustomers();
            }
        }
    }

    public static bool DiscoveredAllEnemies()
    {
        List<int> list = SD.LoadList("customerIndex", SteamManager.Username, new List<int>());
        // Every enemy ID listed by EnemyManager must be stored; an empty enemy list gives true.
        foreach (var enemy in EnemyManager.Instance.Enemies)
        {
            if(!list.Contains(enemy.ID))
            {
                return false;
            }
        }
        return true;
    }

    public static void UnlockBaker(Baker baker, bool showUnlock = true)
    {
        if (baker == null)
        {
            return;
        }

        var bakers = SD.LoadList("bakerIndex", SteamManager.Username, new List<int>());

        if (!bakers.Contains(baker.ID))
        {
            // An early-access baker is added only when an EarlyAccessManager exists and reports
            // hasAccess. Otherwise nothing is stored.
            bool didEarlyAccess = (baker.EarlyAccess && EarlyAccessManager.Instance && EarlyAccessManager.Instance.hasAccess);
            if (!baker.EarlyAccess || didEarlyAccess)
            {
                bakers.Add(baker.ID);
                SD.SaveList("bakerIndex", bakers, SteamManager.Username);

                if (showUnlock)
                {
                    UnlockManager.Enqueue(new UnlockedItem(UnlockType.Baker, baker.Name, baker.Type.ToString() + "TitleIdle"));
                }

                SD.Save("newBakers", true, SteamManager.Username);
            }
        }
    }

    public static bool UnlockedAllBakers()
    {
        bool unlockedAll = true;
        var bakers = SD.LoadList("bakerIndex", SteamManager.Username, new List<int>());
        foreach (var baker in BakerManager.Instance.Bakers)
        {
            // Bakers flagged Unlocked or EarlyAccess are skipped. The first other baker missing
            // from bakerIndex ends the loop with false.
            if (!baker.Unlocked && !baker.EarlyAccess && !bakers.Contains(baker.ID))
            {
                unlockedAll = false;
                break;
            }
        }
        return unlockedAll;
    }

    public static bool UnlockPalette(Palette palette, bool showUnlock = true)
    {
        if (palette == null)
        {
            return false;
        }

        var palettes = SD.LoadList("paletteIndex", SteamManager.Username, new List<int>());

        if (!palettes.Contains(palette.ID))
        {
            bool didEarlyAccess = (palette.EarlyAccess && EarlyAccessManager.Instance && EarlyAccessManager.Instance.hasAccess);
            if (!palette.EarlyAccess || didEarlyAccess)
            {
                palettes.Add(palette.ID);
                SD.SaveList("paletteIndex", palettes, SteamManager.Username);

                if (showUnlock)
                {
                    UnlockManager.Enqueue(new UnlockedItem(UnlockType.Palette, palette.Name, string.Empty, palette.Index));
                }

                SD.Save("newPalettes", true, SteamManager.Username);
                // True only for a new addition, which MapLoader uses to auto-equip. Null, already
                // owned, and early access without access all return false.
                return true;
            }
        }
        return false;
    }

    public static bool UnlockedAllPalettes()
    {
        bool unlockedAll = true;
        var palettes = SD.LoadList("paletteIndex", SteamManager.Username, new List<int>());
        foreach (var palette in PaletteManager.Instance.Palettes)
        {
            if(!palette.Unlocked && !palette.EarlyAccess && !palettes.Contains(palette.ID))
            {
                unlockedAll = false;
                break;
            }
        }
        return unlockedAll;
    }

    public static bool HasSteamAchievement(string AID)
    {
        if (SteamManager.Instance && SteamManager.isInitialized)
        {
            bool result = false;
            SteamUserStats.GetAchievement(AID, out result);
            return result;
        }
        // Without an initialized Steam, the achievement is reported as held.
        return true;
    }

    public static void GetSteamAchievement(string AID)
    {
        if (SteamManager.Instance && SteamManager.isInitialized)
        {
            SteamUserStats.SetAchievement(AID);
            // StoreStats follows so the achievement just set is sent to Steam.
            SteamUserStats.StoreStats();
        }
    }

    public static void SetAchievementProgress(Achievement achievement, int value)
    {
        if(achievement != null)
        {
            // Report progress to Steam
            if (SteamManager.Instance && SteamManager.isInitialized)
            {
                SteamUserStats.SetStat(achievement.SID.ToString(), value);
                SteamUserStats.StoreStats();
            }

            // The local grant runs even without Steam: with StatValue 100, a value of 120 grants
            // the achievement and 99 does not.
            if (value >= achievement.StatValue)
            {
                GetAchievement(achievement);
            }
        }
    }

    public static void GetAchievement(Achievement achievement)
    {
        if (achievement == null)
        {
            return;
        }

        var achievements = SD.LoadList("achievementIndex", SteamManager.Username, new List<int>());

        // Everything below runs on the first grant only, so rewards are never applied twice. The
        // achievement notice is queued before any reward notices, so it is shown first.
        if (!achievements.Contains(achievement.ID))
        {
            GetSteamAchievement(achievement.AID.ToString());
            achievements.Add(achievement.ID);
            SD.SaveList("achievementIndex", achievements, SteamManager.Username);

            UnlockManager.Enqueue(new UnlockedItem(UnlockType.Achievement, achievement.Name, achievement.Icon));

            SD.Save("newAchievements", true, SteamManager.Username);

            // Apply rewards
            foreach (var reward in achievement.Rewards)
            {
                switch (reward.type)
                {
                    case RewardType.Monies:
                        AddMonies(reward.value);
                        break;
                    case RewardType.Palette:
                        UnlockPalette(PaletteManager.Instance.Get(reward.value));
                        break;
                    case RewardType.Baker:
                        UnlockBaker(BakerManager.Instance.Get(reward.value));
                        break;
                    case RewardType.Trinket:
                        // Trinket rewards pass true to show a notice, since UnlockTrinket defaults
                        // to none. Palette and baker rewards use their default of true.
                        UnlockTrinket(TrinketManager.Instance.Get(reward.trinket), true);
                        break;
                }
            }
        }
    }

    public static bool UnlockTrinket(Trinket trinket, bool showUnlock = false)
    {
        if (trinket == null)
        {
            return false;
        }

        var trinkets = SD.LoadList("trinketIndex", SteamManager.Username, new List<int>());

        // Trinkets skip the early-access check that bakers and palettes use.
        if (!trinkets.Contains(trinket.ID))
        {
            trinkets.Add(trinket.ID);
            SD.SaveList("trinketIndex", trinkets, SteamManager.Username);

            if (showUnlock)
            {
                UnlockManager.Enqueue(new UnlockedItem(UnlockType.Trinket, trinket.Name, "Trinket" + trinket.Type));
            }

            SD.Save("newDecorations", true, SteamManager.Username);
            return true;
        }
        return false;
    }

    public static bool HasTrinket(int ID)
    {
        return SD.LoadList("trinketIndex", SteamManager.Username, new List<int>()).Contains(ID);
    }

    public static Trinket GetTrinket(int index)
    {
        var list = SD.LoadList("trinketIndex", SteamManager.Username, new List<int>());

        // index is a position in trinketIndex, not a trinket ID; out-of-range positions give null.
        if(index >= list.Count || index < 0)
        {
            return null;
        }

        return TrinketManager.Instance.Get(list[index]);
    }

    public static int TrinketCount()
    {
        var list = SD.LoadList("trinketIndex", SteamManager.Username, new List<int>());
        int count = 0;
        foreach(var id in list)
        {
            var trinket = TrinketManager.Instance.Get(id);

            // Only stored IDs that resolve to a trinket with a positive Price are counted, so
            // unknown or zero-price ones are left out.
            if (trinket != null && trinket.Price > 0)
            {
                count++;
            }
        }

        return count;
    }
}
