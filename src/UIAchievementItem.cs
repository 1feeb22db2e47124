/*
 * Fills one slot of the achievement grid, or hides the slot when given no achievement. Unearned
 * icons are dimmed to half alpha, and a new marker appears the first time an earned achievement is
 * displayed. When the slot's navigator reports a selection, the slot raises the static onSelected
 * event with its achievement, so a listening window can show the details.
 */
using UnityEngine;

public class UIAchievementItem : MonoBehaviour
{
    public delegate void AchievementItemEvent(Achievement achievement);
    public static event AchievementItemEvent onSelected;

    public tk2dSprite icon;
    public UINavigator nav;
    public GameObject newText;
    Achievement _achievement;

    void Start()
    {
        nav.onSelected += Selected;
    }

    public void Set(Achievement achievement, bool acquired)
    {
        _achievement = achievement;

        if (achievement != null)
        {
            gameObject.SetActive(true);
            icon.SetSprite(achievement.Icon);

            Color iconColor = icon.color; 
            iconColor.a = (acquired) ? 1f : 0.5f; 
            icon.color = iconColor;

            if (acquired)
            {
                // The seen flag is saved as soon as it is found false, so the new marker shows
                // only on the first Set for this user; later page loads hide it.
                var seen = SD.Load<bool>("uiSeenAchievement" + achievement.ID, SteamManager.Username, false);
                newText.SetActive(!seen);
                if (!seen)
                {
                    SD.Save<bool>("uiSeenAchievement" + achievement.ID, true, SteamManager.Username);
                }
            }
            else
            {
                newText.SetActive(false);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void Select()
    {
        nav.Select();
    }

    public void Deselect()
    {
        nav.Deselect();
    }

    void Selected()
    {
        if(onSelected != null)
        {
            onSelected(_achievement);
        }
    }
}
