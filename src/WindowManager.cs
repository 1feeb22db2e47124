/*
 * Counts open windows: AddWindow and RemoveWindow change the count, and each call broadcasts the
 * new total through onWindow.
 */
using UnityEngine;

public class WindowManager : MonoBehaviour
{
    public delegate void WindowEvent(int windows);
    public static event WindowEvent onWindow;

    public int Windows { get; private set; }

    public static WindowManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public void AddWindow()
    {
        Windows++;
        Debug.Log($"[WindowManager] Windows: {Windows}");

        onWindow?.Invoke(Windows);
    }

    public void RemoveWindow()
    {
        Windows--;

        // Extra removals at zero keep the count at zero and still broadcast 0.
        if(Windows < 0)
        {
            Windows = 0;
        }

        Debug.Log($"[WindowManager] Windows: {Windows}");

        onWindow?.Invoke(Windows);
    }
}
