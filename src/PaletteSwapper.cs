/*
 * Writes the palette index into "_Palette" on every renderer under this object, inactive ones
 * included, except renderers whose object carries the IgnorePaletteSwap marker. It applies the
 * current palette on enable, falling back to the stored setting with a default of 1, and then
 * follows onPaletteSwap.
 */
using UnityEngine;

public class IgnorePaletteSwap : MonoBehaviour
{

}

public class PaletteSwapper : MonoBehaviour
{
    void OnEnable()
    {
        SettingsManager.onPaletteSwap += OnSwap;

        if (SettingsManager.Instance)
            OnSwap(SettingsManager.Instance.CurrentPalette);

        else
            OnSwap(SD.LoadSetting<int>("palette", 1));
    }

    void OnDisable()
    {
        SettingsManager.onPaletteSwap -= OnSwap;
    }

    void OnSwap(int palette)
    {
        var block = new MaterialPropertyBlock();
        foreach (var renderer in GetComponentsInChildren<Renderer>(true))
        {
            if (!renderer.GetComponent<IgnorePaletteSwap>())
            {
                // Reading the existing block first keeps the renderer's other per-renderer
                // properties when the block is written back.
                renderer.GetPropertyBlock(block);
                block.SetFloat("_Palette", palette);
                renderer.SetPropertyBlock(block);
            }
        }
    }
}
