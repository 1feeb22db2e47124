using System.Collections.Generic;
using UnityEngine;

public class UIDecoration : UIWindow
{
    public List<WagonTrinket> trinkets = new List<WagonTrinket>();

    /// <summary>
    /// Closing the window awards "Interior Design" only when every trinket slot has a distinct ID
    /// of zero or more.
    /// </summary>
    public override void Hide()
    {
        //Get index of all trinkets and check for duplicates
        List<int> indices = new List<int>();
        bool unique = true;
        foreach (WagonTrinket t in trinkets)
        {
            //fails the achievement if trinket is missing
            if (t.ID < 0 || indices.Contains(t.ID))
            {
                unique = false;
                break;
            }
            indices.Add(t.ID);
        }

        if (unique)
        {
            Achievement designAchievement = AchievementManager.Instance.Get("Interior Design");
            if (designAchievement != null) { UserManager.GetAchievement(designAchievement); }
        }

        base.Hide();
    }   
}
