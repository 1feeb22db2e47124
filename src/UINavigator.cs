using UnityEngine;
using System.Collections;

/// <summary>
/// Handles navigation between elements in SugarIt.
/// </summary>
public class UINavigator : MonoBehaviour
{
    /// <summary>
    /// Raised after a keyboard or pad selection completes, and also on mouse hover, which does not
    /// set isSelected.
    /// </summary>
    public event System.Action onSelected;

    public bool isSelected { get; private set; }
    public bool isActive { get; private set; }

    public int level = 0;
    public bool selectOnEnable = false;
    /// <summary>
    /// When set, navigation stops while WindowManager reports any open window, so a modal takes
    /// input from the menu behind it.
    /// </summary>
    public bool waitForWindows = false;

    [Header("Main Nav")]
    public UINavigator navUp;
    public UINavigator navDown;
    public UINavigator navLeft;
    public UINavigator navRight;

    [Header("Alternate Nav")]
	public UINavigator altNavUp;
	public UINavigator altNavDown;
	public UINavigator altNavLeft;
	public UINavigator altNavRight;

    private tk2dUIItem _uiItem;
    private UIKeys _keys;
    private bool _inputReady = false;

    /// <summary>
    /// Runs every time the UINavigator is activated.
    /// </summary>
    void OnEnable()
    {
        // Get UIItem if we don't have it
        if (!_uiItem)
        {
            // Hover is hooked only once, because OnEnable runs again each time the object is
            // re-enabled.
            _uiItem = GetComponent<tk2dUIItem>();
            _uiItem.OnHoverOver += SelectViaHover;
        }

        // Create Input System
        if (_keys == null)
        {
            _keys = UIKeys.Create();
        }

        // Select or deselect
        if (selectOnEnable)
        {
            Select();
        }
        else
        {
            Deselect();
        }
    }

    /// <summary>
    /// Runs every frame, if the navigator is enabled.
    /// </summary>
    void Update()
    {
        // isActive mirrors isSelected each frame, except that it is forced false while windows
        // block this navigator.
        isActive = isSelected;

        if(waitForWindows && WindowManager.Instance && WindowManager.Instance.Windows > 0)
		{
            isActive = false;

            return;
        }

        // Don't execute code if the navigator isn't selected.
        if (isSelected)
        {
            // Input is handled only when this navigator's level matches the UIManager level, or
            // when no UIManager exists.
            if (!UIManager.Instance || level == UIManager.Instance.Level)
            {
                // Prevents another level of navigation from being
                // executed prematurely.
                if (_inputReady)
                {
                    /*
                        If an action input has been pressed:
                        Deselect navigator and select
                        the navigator specified.
                    */
                    // Main Navigation
                    if (_keys.NavUp.WasPressed)
                    {
                        // The main target is used only if its GameObject is active; otherwise the
                        // alternate target is tried, and if neither is usable the press does
                        // nothing.
                        if (navUp && navUp.gameObject.activeSelf)
                        {
                            Deselect();
                            navUp.Select();
                        }
                        else if (altNavUp && altNavUp.gameObject.activeSelf)
                        {
                            Deselect();
                            altNavUp.Select();
                        }
                    }
                    else if (_keys.NavDown.WasPressed)
                    {
                        if (navDown && navDown.gameObject.activeSelf)
                        {
                            Deselect();
                            navDown.Select();
                        }
                        else if (altNavDown && altNavDown.gameObject.activeSelf)
                        {
                            Deselect();
                            altNavDown.Select();
                        }
                    }
                    else if (_keys.NavLeft.WasPressed)
                    {
                        if (navLeft && navLeft.gameObject.activeSelf)
                        {
                            Deselect();
                            navLeft.Select();
                        }
                        else if (altNavLeft && altNavLeft.gameObject.activeSelf)
                        {
                            Deselect();
                            altNavLeft.Select();
                        }
                    }
                    else if (_keys.NavRight.WasPressed)
                    {
                        if (navRight && navRight.gameObject.activeSelf)
                        {
                            Deselect();
                            navRight.Select();
                        }
                        else if (altNavRight && altNavRight.gameObject.activeSelf)
                        {
                            Deselect();
                            altNavRight.Select();
                        }
                    }

                    // Send click events to element.
                    if (_keys.Confirm.WasPressed)
                    {
                        _uiItem.SimulateClick();
                    }

                    // Release element if not held.
                    if (_keys.Confirm.WasReleased)
                    {
                        _uiItem.Release();
                    }
                }
                else
                {
                    _inputReady = true;
                }

            }
        }
    }

    /// <summary>
    /// Deselects the current navigator.
    /// </summary>
    public void Deselect(bool clear = true)
    {
        // What the flip homeboy, Unity!
        // Disabling a hierarchy in OnMouseEnter
        // also disables that function on the next
        // frame, how rude!
        if (gameObject.activeSelf)
        {
            // Select and Deselect are deferred to end of frame and started only on an active
            // object, because a coroutine cannot start on an inactive GameObject.
            StartCoroutine(Deselected(clear));
        }
    }

    /// <summary>
    /// Coroutine for deselecting a navigator.
    /// </summary>
    IEnumerator Deselected(bool clear)
    {
        yield return new WaitForEndOfFrame();
        isSelected = false;
        _uiItem.HoverOut(null);
        // Passing clear as false keeps the tk2d hover state intact.
        if(clear)
		{
            tk2dUIManager.Instance.ClearHover();
        }
    }

    /// <summary>
    /// Selects the current navigator.
    /// </summary>
    public void Select()
    {
        if (gameObject.activeSelf)
        {
            StartCoroutine(Selected());
        }
    }

    /// <summary>
    /// Coroutine for selecting a navigator.
    /// </summary>
    IEnumerator Selected()
    {
        yield return new WaitForEndOfFrame();
        isSelected = true;
        // Clearing _inputReady makes the next Update skip input for one frame.
        _inputReady = false;
        _uiItem.HoverOver(null);
        if (onSelected != null)
        {
            onSelected();
        }
    }

    /// <summary>
    /// Selects the current navigator if we're hovering over.
    /// </summary>
    void SelectViaHover()
    {
        if(onSelected != null)
        {
            onSelected();
        }
    }
}
