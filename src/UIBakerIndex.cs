/*
 * Paged grid for browsing and choosing bakers. Start loads the baker database from a text asset
 * and the user's unlocked baker IDs, collects one item per child of indexParent, and fills the
 * first page. Each item gets a reference back to this window, so that choosing one can call
 * DeselectBaker to clear the others. The saved bakerType decides which cell starts selected.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBakerIndex : UIWindow
{
    public TextAsset db;
    public int itemsPerPage = 18;
    public Transform indexParent;
    public tk2dTextMesh labelPage;

    private BakerDatabase _database;
    private List<UIBakerIndexItem> _indexItems = new List<UIBakerIndexItem>();
    private List<int> _unlocks = new List<int>();
    private int _page = 0;

    void OnEnable()
    {
        if (UIManager.Instance)
        {
            UIManager.Instance.IncreaseLevel();
        }
    }
    void OnDisable()
    {
        if (UIManager.Instance)
        {
            UIManager.Instance.DecreaseLevel();
        }
    }

    /// <summary>
    /// Setup runs before base.Start, so the items are already filled when UIWindow's own start
    /// logic runs.
    /// </summary>
    protected override void Start()
    {
        _database = BakerDatabase.Load(db);

        _unlocks = SD.LoadList<int>("bakerIndex", SteamManager.Username, new List<int>());

        foreach (Transform child in indexParent)
        {
            _indexItems.Add(child.GetComponent<UIBakerIndexItem>());
        }

        LoadPage();

        base.Start();
    }

    void LoadPage()
    {
        int selected = SD.Load<int>("bakerType", SteamManager.Username, 0);

        for (int i = 0; i < _indexItems.Count; i++)
        {
            int id = i + (_page * itemsPerPage);
            if (id < _database.Bakers.Count)
            {
                Baker baker = _database.Bakers[id];
                // A baker counts as unlocked if its data marks it so or its ID is in the saved
                // list. The selected flag compares the saved bakerType with the list position id.
                _indexItems[i].Set(this, baker, baker.Unlocked || _unlocks.Contains(baker.ID), selected == id);
            }
            else
            {
                _indexItems[i].Set(null, null, false, false);
            }
        }

        // With 20 bakers at 18 per page, the label reads 1/2 and then 2/2.
        labelPage.text = (_page + 1) + "/" + Mathf.CeilToInt((float)_database.Bakers.Count / (float)itemsPerPage);
    }

    public void DeselectBaker()
    {
        foreach(UIBakerIndexItem item in _indexItems)
        {
            item.Deselect();
        }
    }

    public override void NextPage()
    {
        // Moves forward only while below the last page index; in the example above, page index 1
        // is the last page.
        if (_page < Mathf.CeilToInt((float)_database.Bakers.Count / (float)itemsPerPage) - 1)
        {
            _page = Mathf.FloorToInt(Mathf.Clamp(_page + 1, 0, Mathf.CeilToInt((float)_database.Bakers.Count / (float)itemsPerPage)));
            LoadPage();
        }
    }

    public override void PreviousPage()
	{
        if (_page > 0)
        {
            _page = Mathf.FloorToInt(Mathf.Clamp(_page - 1, 0, Mathf.CeilToInt((float)_database.Bakers.Count / (float)itemsPerPage)));
            LoadPage();
        }
    }
}
