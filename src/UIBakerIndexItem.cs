/*
 * Shows one cell of the baker index. Set plays the baker's title or locked animation, toggles the
 * lock and selected markers, and shows a one-time new marker for bakers the user unlocked rather
 * than ones unlocked by default. Select works only on an unlocked cell: it saves this baker as the
 * chosen type, asks the owning index to deselect every cell, then marks and animates itself again.
 */
using UnityEngine;

public class UIBakerIndexItem : MonoBehaviour
{
    public GameObject parent;
    public tk2dSpriteAnimator sprite;
    public UINavigator nav;
    public GameObject lockSprite;
    public GameObject selectedSprite;
    public GameObject newText;

    int _bakerID = 0;
    bool _unlocked = false;
    UIBakerIndex _index;

    public void Set(UIBakerIndex index, Baker baker, bool unlocked, bool selected)
    {
        _index = index;
        _unlocked = unlocked;

        if (baker != null)
        {
            _bakerID = baker.ID;
            parent.SetActive(true);
            // The clip name is the baker type plus a suffix chosen by lock state.
            sprite.Play(baker.Type + ((unlocked) ? "TitleIdle" : "Locked"));
            if (unlocked && !baker.Unlocked)
            {
                var seen = SD.Load<bool>("uiSeenBaker" + baker.ID, SteamManager.Username, false);
                newText.SetActive(!seen);
                if(!seen)
                {
                    SD.Save<bool>("uiSeenBaker" + baker.ID, true, SteamManager.Username);
                }
            }
			else
			{
                newText.SetActive(false);
            }
            // Only the selected cell keeps animating; the others are stopped and reset.
            if (!selected)
            {
                sprite.StopAndResetFrame();
            }
        }
        else
        {
            parent.SetActive(false);
        }

        lockSprite.SetActive(!unlocked);
        selectedSprite.SetActive(selected);
    }

    public void Select()
    {
        if (_unlocked)
        {
            SD.Save<int>("bakerType", _bakerID, SteamManager.Username);
            // DeselectBaker also deselects this cell, clearing its marker and stopping its sprite,
            // so both are restored afterwards; this order is required.
            _index.DeselectBaker();
            selectedSprite.SetActive(true);
            sprite.Play();
        }
    }

    public void Deselect()
    {
        selectedSprite.SetActive(false);
        sprite.StopAndResetFrame();
    }
}
