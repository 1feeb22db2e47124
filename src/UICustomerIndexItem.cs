/*
 * Drives one catalogue slot. It shows an enemy's sprite (locked or discovered) or hides itself
 * when given null. It also forwards its navigator's selection to the static onSelected event with
 * the enemy it holds.
 */
using UnityEngine;
using Data;

public class UICustomerIndexItem : MonoBehaviour
{
    public static event CustomerItemEvent onSelected;
    public delegate void CustomerItemEvent(Enemy enemy);

    public GameObject parent;
    public tk2dSprite sprite;
    public UINavigator nav;
    public GameObject lockSprite;
    public GameObject newText;

    private Enemy _enemy;

    private void Start()
    {
        nav.onSelected += Selected;
    }

    public void Set(Enemy enemy, bool discovered)
    {
        _enemy = enemy;
        if (enemy != null)
        {
            parent.SetActive(true);
            sprite.SetSprite(enemy.Type.ToString() + (discovered ? "/Index" : "/Locked"));
            if (discovered)
            {
                // The "new" tag is stored per enemy ID and user; the first discovered display
                // saves seen = true, so the tag disappears the next time Set runs.
                bool seen = SD.Load<bool>("uiSeenEnemy" + enemy.ID, SteamManager.Username, false);
                newText.SetActive(!seen);
                if (!seen)
                {
                    SD.Save<bool>("uiSeenEnemy" + enemy.ID, true, SteamManager.Username);
                }
            }
            else { newText.SetActive(false); }
        }
        else { parent.SetActive(false); }
        lockSprite.SetActive(!discovered);
    }

    private void Selected() { onSelected?.Invoke(_enemy); }

    public void NavSelect() { nav.Select(); }
    public void NavDeselect() { nav.Deselect(true); }

}
