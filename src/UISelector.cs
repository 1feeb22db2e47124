/*
 * Left/right value selector: while its navigator is selected and the UI level matches, each
 * NavLeft or NavRight press plays a button sound and runs the matching delegate list.
 */
using System.Collections.Generic;
using UnityEngine;

public class UISelector : MonoBehaviour
{
    public int level = 0;
    public List<EventDelegate> onLeft = new List<EventDelegate>();
    public List<EventDelegate> onRight = new List<EventDelegate>();

    private UINavigator _nav;
    private UIKeys _keys;

    void Start()
    {
        _nav = GetComponent<UINavigator>();
        _keys = UIKeys.Create();
    }

    void Update()
    {
        if(_nav.isSelected)
        {
            if(!UIManager.Instance || UIManager.Instance.Level == level)
            {
                // The two checks are independent, so both presses in one frame run both lists,
                // left first.
                if(_keys.NavLeft.WasPressed)
                {
                    AudioManager.PlaySFX("Button");
                    EventDelegate.Execute(onLeft);
                }
                if (_keys.NavRight.WasPressed)
                {
                    AudioManager.PlaySFX("Button");
                    EventDelegate.Execute(onRight);
                }
            }
        }
    }
}
