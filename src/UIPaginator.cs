/*
 * Turns pages on a UIWindow while this object's navigator is selected at the current UI level. A
 * left paginator calls PreviousPage on NavLeft, and a right one calls NextPage on NavRight.
 */
using UnityEngine;

public class UIPaginator : MonoBehaviour
{
    public bool left = true;
    public UIWindow window;

    private UIKeys _keys;
    private UINavigator _nav;

    void Start()
    {
        _keys = UIKeys.Create();
        _nav = GetComponent<UINavigator>();
    }

    void Update()
    {
        if (_nav && window && _nav.isSelected)
        {
            // When there is no UIManager, the level check is skipped and input always applies.
            if (!UIManager.Instance || _nav.level == UIManager.Instance.Level)
            {
                 if(left && _keys.NavLeft.WasPressed)
				{
                    window.PreviousPage();

                    return;
                }
                else if(!left && _keys.NavRight.WasPressed)
				{
					window.NextPage();
				}
            }
        }
    }
}
