/*
 * Shows the active palettes in pages of UIPaletteItem slots taken from listParent's children.
 * Start loads this user's saved list of unlocked palette IDs. A palette counts as unlocked when
 * its own flag is set or its ID is in that list. The window's left and right navigation keys page
 * through the list, and each page load focuses the first slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using InControl;
using Data;

public class UIPaletteList : UIWindow
{
    public int itemsPerPage = 4;
    public Transform listParent;
    public tk2dTextMesh labelPage;

    private List<UIPaletteItem> _itemList = new List<UIPaletteItem>();
    private List<int> _unlocks = new List<int>();
    private int _page;

    private void OnEnable()
    {
        if (UIManager.Instance) { UIManager.Instance.IncreaseLevel(); }
    }

    private void OnDisable()
    {
        if (UIManager.Instance) { UIManager.Instance.DecreaseLevel(); }
    }

    protected override void Start()
    {
        base.Start();
        _unlocks = SD.LoadList<int>("paletteIndex", SteamManager.Username, new List<int>());
        foreach (Transform t in listParent) { _itemList.Add(t.GetComponent<UIPaletteItem>()); }
        LoadPage();
    }

    protected override void Update()
    {
        base.Update();
        // Paging here uses the base window's key bindings, so left and right move between pages
        // directly.
        if (_keys.NavRight.WasPressed) { NextPage(); }
        if (_keys.NavLeft.WasPressed) { PreviousPage(); }
    }

    private void LoadPage()
    {
        List<Palette> palettes = PaletteManager.Instance.ActivePalettes();
        for (int i = 0; i < _itemList.Count; i ++)
        {
            // Slot i shows palette i + page * itemsPerPage; with 4 per page, slot 0 on page 2
            // shows palette 8.
            int index = i + (_page * itemsPerPage);
            if (index < palettes.Count)
            { 
                _itemList[i].Set(palettes[index], palettes[index].Unlocked || _unlocks.Contains(palettes[index].ID));
                _itemList[i].Deselect();
                if (i == 0) { _itemList[i].Select(); }
            }
            else { _itemList[i].Set(null, false); }
        }
        
        // The page count rounds up; for example, 10 palettes at 4 per page gives "1/3".
        labelPage.text = (_page + 1) + "/" + Mathf.CeilToInt((float)palettes.Count / (float)itemsPerPage);
    }

    public override void NextPage()
    {
        // The page is clamped to between 0 and the page count minus one, so pressing right on the
        // last page reloads that same page; with 10 palettes the highest page is 2.
        _page = Mathf.FloorToInt(Mathf.Clamp(_page + 1, 0, Mathf.CeilToInt((float)PaletteManager.Instance.ActivePalettes().Count / (float)itemsPerPage) - 1));
        LoadPage();
    }

    public override void PreviousPage()
    {
        // Pressing left on page 0 stays at 0 and simply reloads it.
        _page = Mathf.FloorToInt(Mathf.Clamp(_page - 1, 0, Mathf.CeilToInt((float)PaletteManager.Instance.ActivePalettes().Count / (float)itemsPerPage) - 1));
        LoadPage();
    }
}
