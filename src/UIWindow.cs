/*
 * Base for popup windows. Show activates the object and registers it with WindowManager, Hide
 * deactivates and unregisters it, and Cancel hides the window on any frame it is pressed.
 * Subclasses that override Start and Update call the base versions to get keys and Cancel
 * handling.
 */
using InControl;
using UnityEngine;

public class UIWindow : MonoBehaviour
{
    bool _toggled;

    protected UIKeys _keys;
    protected virtual void Start()
    {
        _keys = UIKeys.Create();
        // Hidden without Hide, as no Show counted it with the WindowManager.
        if ( !_toggled )
            gameObject.SetActive(false);
    }

    protected virtual void Update()
    {
        if ( _keys.Cancel.WasPressed )
        {
            Hide();
        }
    }

    public virtual void Show()
    {
        _toggled = true;
        gameObject.SetActive(true);

        WindowManager.Instance.AddWindow();
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);

        WindowManager.Instance.RemoveWindow();
    }

    public virtual void NextPage()
    {
    }

    public virtual void PreviousPage()
    {
    }
}
