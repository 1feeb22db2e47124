/*
 * Paged achievement window. Show reloads the user's earned IDs, then LoadPage maps the current
 * page onto the fixed grid of item slots, hiding unused slots and selecting the first. Items raise
 * a static selection event, which this window handles only while it is enabled.
 * OnAchievementSelected fills in the description, the reward panels and, for stat-backed
 * achievements, a progress bar. Enabling and disabling the window raise and lower the UIManager
 * level.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIAchievements : UIWindow
{
    public tk2dTextMesh labelPage;
    public Transform grid;
    public tk2dTextMesh labelDescription;
    public GameObject progressBar;
    public tk2dClippedSprite progressFill;
    public tk2dTextMesh labelProgress;

    [Header("Rewards")]
    public GameObject rewardHeader;
    public ContentOrganizer rewardOrganizer;
    public GameObject moniesReward;
    public tk2dTextMesh labelMonies;
    public GameObject paletteReward;
    public tk2dTextMesh labelPalette;
    public GameObject bakerReward;
    public tk2dSprite spriteBaker;
    public GameObject trinketReward;
    public tk2dSpriteAnimator spriteTrinket;

    /// <summary>
    /// Page stride: LoadPage fills _items.Count slots starting at index page × itemsPerPage, so
    /// with 9 here page 1 starts at achievement 9.
    /// </summary>
    public int itemsPerPage = 9;
    private int _page;
    private List<UIAchievementItem> _items = new List<UIAchievementItem>();
    private List<int> _earnedIDs = new List<int>();

    void OnEnable()
    {
        if (UIManager.Instance)
        {
            UIManager.Instance.IncreaseLevel();
        }
        UIAchievementItem.onSelected += OnAchievementSelected;
    }
    void OnDisable()
    {
        if (UIManager.Instance)
        {
            UIManager.Instance.DecreaseLevel();
        }

        UIAchievementItem.onSelected -= OnAchievementSelected;
    }

    void Awake()
    {
        // Slots are collected once from the grid's children; GetComponentsInChildren without
        // arguments skips inactive objects, so only slots active at Awake are included.
        _items = new List<UIAchievementItem>(grid.GetComponentsInChildren<UIAchievementItem>());
    }

    void LoadPage()
    {
        var achievements = AchievementManager.Instance.ActiveAchievements();

        for (int i = 0; i < _items.Count; i++)
        {
            int index = i + (_page * itemsPerPage);

            // Every slot is deselected first so the previous page's selection does not carry over;
            // only slot 0 is reselected, and only when it holds an achievement.
            _items[i].Deselect();

            if (index < achievements.Count)
            {
                _items[i].Set(achievements[index], _earnedIDs.Contains(achievements[index].ID));
                if (i == 0)
                {
                    _items[i].Select();
                }
            }
            else
            {
                _items[i].Set(null, false);
            }
        }

        // The page label is 1-based: 20 achievements at 9 per page read 1/3, and zero achievements
        // read 1/0.
        labelPage.text = (_page + 1) + "/" + Mathf.CeilToInt((float)achievements.Count / itemsPerPage);
        labelDescription.text = string.Empty;
        progressBar.SetActive(false);
        rewardHeader.SetActive(false);
        moniesReward.SetActive(false);
        paletteReward.SetActive(false);
        bakerReward.SetActive(false);
        trinketReward.SetActive(false);
    }

    public override void NextPage()
    {
        int count = AchievementManager.Instance.ActiveAchievements().Count;
        // Advances only while below the last page index: 20 achievements make 3 pages, so _page
        // stops at 2.
        if (_page < Mathf.CeilToInt((float)count / (float)itemsPerPage) - 1)
        {
            _page = Mathf.FloorToInt(Mathf.Clamp(_page + 1, 0, Mathf.CeilToInt((float)count / (float)itemsPerPage)));
            LoadPage();
        }
    }

    public override void PreviousPage()
    {
        if (_page > 0)
        {
            _page = Mathf.FloorToInt(Mathf.Clamp(_page - 1, 0, Mathf.CeilToInt((float)AchievementManager.Instance.ActiveAchievements().Count / (float)itemsPerPage)));
            LoadPage();
        }
    }

    public override void Show()
    {
        base.Show();

        // Get achievements
        _earnedIDs = SD.LoadList<int>("achievementIndex", SteamManager.Username, new List<int>());

        LoadPage();
    }

    void OnAchievementSelected(Achievement achievement)
    {
        // Every detail panel is hidden first so nothing from the previously selected achievement
        // lingers. Each reward then reactivates its own panel, and a later reward of the same type
        // overwrites the earlier one's label or sprite.
        progressBar.SetActive(false);

        labelDescription.text = achievement.Description.ToUpper();

        rewardHeader.SetActive(false);
        moniesReward.SetActive(false);
        paletteReward.SetActive(false);
        bakerReward.SetActive(false);
        trinketReward.SetActive(false);

        if (achievement.Rewards.Count > 0)
        {
            rewardHeader.SetActive(true);

            foreach (Reward reward in achievement.Rewards)
            {
                switch (reward.type)
                {
                    case RewardType.Monies:
                        moniesReward.SetActive(true);
                        labelMonies.text = reward.value.ToString("N0");
                        break;

                    case RewardType.Palette:
                        paletteReward.SetActive(true);
                        labelPalette.text = PaletteManager.Instance.Get(reward.value).Name.ToUpper();
                        break;

                    case RewardType.Baker:
                        bakerReward.SetActive(true);
                        spriteBaker.SetSprite(BakerManager.Instance.Get(reward.value).Type + "/Title/Idle/0");
                        break;

                    case RewardType.Trinket:
                        trinketReward.SetActive(true);
                        spriteTrinket.Play("Trinket" + reward.trinket);
                        break;
                }
            }
        }

        // Called after the reward panels are toggled, so the organizer sees the final set of
        // active panels.
        rewardOrganizer.Sort();

        // Only achievements with a valid SteamID get a progress bar; the current value is read
        // from the saved internal stat.
        if (achievement.SID != SteamID.invalid)
        {
            progressBar.SetActive(true);

            int progressGoal = achievement.StatValue;
            int progressValue = SD.Load<int>(achievement.InternalStat, SteamManager.Username, 0);

            labelProgress.text = Mathf.Clamp(progressValue, 0, progressGoal).ToString("N0") + "/" + progressGoal.ToString("N0");
            // Clip x runs from -1 (empty) to 0 (full). For example, 30 of 120 gives 0.25 - 1 =
            // -0.75, and any value at or above the goal clamps to 0, just as the label above caps
            // the shown value at the goal.
            progressFill.ClipRect = new Rect(Mathf.Clamp(((float)progressValue / (float)progressGoal) - 1f, -1, 0), 0, 1, 1);
        }
    }
}
