/*
 * Shows a paged catalogue of enemies, loaded from a text asset, next to a detail panel for the one
 * currently chosen. Start loads the database and this user's saved list of discovered enemy IDs,
 * and gathers the slot components under indexParent. LoadPage then fills those slots for the
 * current page. Each slot reports a choice through the static UICustomerIndexItem.onSelected
 * event, which OnItemSelected handles. Undiscovered enemies show a locked sprite, "???" and no key
 * combo.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Data;

public class UICustomerIndex : UIWindow
{
    public int itemsPerPage = 9;
    public TextAsset db;
    public tk2dSprite enemySprite;
    public tk2dTextMesh enemyName;
    public tk2dTextMesh enemyDescription;
    public Transform indexParent;
    public KeyComboDisplay keyCombo;
    public tk2dTextMesh labelPage;

    private EnemyDatabase _database;
    private List<UICustomerIndexItem> _indexItems = new List<UICustomerIndexItem>();
    private List<int> _discoveries = new List<int>();

    private int _page;

    private void OnEnable()
    {
        if (UIManager.Instance) { UIManager.Instance.IncreaseLevel(); }
        // The event is static, so this handler stays attached only while the window is enabled;
        // OnDisable detaches it so a disabled window stops reacting.
        UICustomerIndexItem.onSelected += OnItemSelected;
    }

    private void OnDisable()
    {
        if (UIManager.Instance) { UIManager.Instance.DecreaseLevel(); }
        UICustomerIndexItem.onSelected -= OnItemSelected;
    }

    protected override void Start()
    {
        _database = EnemyDatabase.Load(db);
        _discoveries = SD.LoadList<int>("customerIndex", SteamManager.Username, new List<int>());
        // Slots are gathered in child order, and that order is the order of enemies on a page.
        foreach (Transform t in indexParent)
        {
            _indexItems.Add(t.GetComponent<UICustomerIndexItem>());
        }
        LoadPage();
        base.Start();
    }

    private void LoadPage()
    {
        bool first = false;
        for (int i = 0; i < _indexItems.Count; i ++)
        {
            // Slot i shows enemy i + page * itemsPerPage; with 9 per page, slot 0 on page 1 shows
            // enemy 9.
            int index = i + (_page * itemsPerPage);
            if (index < _database.Enemies.Count)
            {                
                _indexItems[i].Set(_database.Enemies[index], _discoveries.Contains(_database.Enemies[index].ID));
                _indexItems[i].NavDeselect();
                // Only the first filled slot gets navigation focus and fills the detail panel, so
                // the panel always matches the page just loaded.
                if (!first)
                {
                    first = true;
                    OnItemSelected(_database.Enemies[index]);
                    _indexItems[i].NavSelect();
                }
            }
            else { _indexItems[i].Set(null, false); }
        }
        // The page count rounds up; for example, 20 enemies at 9 per page gives ceil(2.22) = 3,
        // shown as "1/3".
        labelPage.text = (_page + 1) + "/" + Mathf.CeilToInt((float)_database.Enemies.Count / (float)itemsPerPage);
    }

    private void OnItemSelected(Enemy enemy)
    {
        bool discovered = _discoveries.Contains(enemy.ID);
        enemySprite.SetSprite(enemy.Type.ToString() + (discovered ? "/Index" : "/Locked"));
        enemyName.text = discovered ? enemy.Name.ToUpper() : "???";
        enemyDescription.text = discovered ? enemy.Description.ToUpper() : string.Empty;
        if (discovered) { keyCombo.Set(enemy); }
        else { keyCombo.Clear(); }
    }

    public override void NextPage()
    {
        // The page only moves forward while a later page exists, so the last page index is the
        // page count minus one.
        if (_page < Mathf.CeilToInt((float)_database.Enemies.Count / (float)itemsPerPage) - 1)
        {
            _page = Mathf.FloorToInt(Mathf.Clamp(_page + 1, 0, Mathf.CeilToInt((float)_database.Enemies.Count / (float)itemsPerPage)));
            LoadPage();
        }
    }

    public override void PreviousPage()
    {
        if (_page > 0)
        {
            _page = Mathf.FloorToInt(Mathf.Clamp(_page - 1, 0, Mathf.CeilToInt((float)_database.Enemies.Count / (float)itemsPerPage)));
            LoadPage();
        }
    }
}
