/*
 * Drives one palette slot. It shows the palette's name, or "???" when locked, and previews the
 * palette through a material property. It also marks the slot as selected when it matches
 * SettingsManager's current palette. The SettingsManager.onPaletteSwap event keeps that marker in
 * sync on every enabled slot, and SelectPalette applies only unlocked palettes.
 */
using UnityEngine;

public class UIPaletteItem : MonoBehaviour
{
    public tk2dTextMesh label;
    public GameObject selectedSprite;
    public GameObject lockSprite;
    public UINavigator nav;
    public GameObject newText;
    public Renderer display;

    private Palette _palette;
    private bool _unlocked;

    private void OnEnable()
    {
        SettingsManager.onPaletteSwap += OnSwap;
    }

    private void OnDisable()
    {
        SettingsManager.onPaletteSwap -= OnSwap;
    }

    public void Set(Palette palette, bool unlocked)
    {
        _palette = palette;
        lockSprite.SetActive(!unlocked);
        if (_palette != null)
        {
            _unlocked = unlocked;
            gameObject.SetActive(true);
            // In the editor a locked palette also shows its real name in brackets after "???".
            label.text = unlocked ? _palette.Name.ToUpper() : "???" + (Application.isEditor ? " (" + _palette.Name.ToUpper() + ")" : "");
            MaterialPropertyBlock propertyBlock = new MaterialPropertyBlock();
            display.GetPropertyBlock(propertyBlock);
            // A locked palette previews with index 0 instead of its own index.
            propertyBlock.SetFloat("_Palette", unlocked ? palette.Index : 0);
            display.SetPropertyBlock(propertyBlock);
            if (SettingsManager.Instance) { SetSelected(SettingsManager.Instance.CurrentPalette == _palette.Index); }
            if (unlocked)
            {
                // The "new" tag works like the enemy slots: the first unlocked display saves seen
                // = true per palette ID and user, hiding the tag afterwards.
                bool seen = SD.Load<bool>("uiSeenPalette" + palette.ID, SteamManager.Username, false);
                newText.SetActive(!seen);
                if (!seen)
                {
                    SD.Save<bool>("uiSeenPalette" + palette.ID, true, SteamManager.Username);
                }

            }
            else { newText.SetActive(false); }
        }
        else { gameObject.SetActive(false); }
    }

    public void SelectPalette()
    {
        if (_palette != null && _unlocked && SettingsManager.Instance)
        {
            SettingsManager.Instance.SetPalette(_palette.Index, true);
        }
    }

    private void OnSwap(int palette)
    {
        // Every slot compares the swapped index with its own palette, so only the matching slot
        // keeps the marker.
        SetSelected(palette == _palette.Index);
    }

    private void SetSelected(bool selected)
    {
        selectedSprite.SetActive(selected);
    }

    public void Select() { nav.Select(); }

    public void Deselect() { nav.Deselect(true); }

}
