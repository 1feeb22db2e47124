/*
 * Shows a popup for unlocks of the Message type, using the item's Name as the header and its
 * Sprite string as the body. Show registers a window with WindowManager and Hide removes it, so
 * each Show needs a matching Hide. Hide also clears UnlockManager's busy state.
 */
using UnityEngine;

public class UIMessage : MonoBehaviour
{
    public GameObject window;
    public tk2dTextMesh labelHeader;
    public tk2dTextMesh labelMessage;

    private void OnEnable()
    {
        UnlockManager.onUnlock += OnUnlock;
    }

    private void OnDisable()
    {
        UnlockManager.onUnlock -= OnUnlock;
    }

    private void Awake()
    {
        window.SetActive(false);
    }

    private void OnUnlock(UnlockedItem item)
    {
        if (item.Type == UnlockType.Message)
        {
            Show(item.Name, item.Sprite);
        }
    }

    public void Show(string header, string message)
    {
        window.SetActive(true);
        labelHeader.text = header.ToUpper();
        labelMessage.text = message.ToUpper();
        AudioManager.PlaySFX("Unlock");
        WindowManager.Instance.AddWindow();
    }

    public void Hide()
    {
        if (UnlockManager.Instance)
        {
            UnlockManager.Instance.ClearBusy();
        }
        window.SetActive(false);
        WindowManager.Instance.RemoveWindow();
    }
}
