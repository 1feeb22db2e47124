// Stands in for Unity's engine runtime: Input, fed by the host one key press at a time.
using System.Collections.Generic;

namespace UnityEngine
{
  public enum KeyCode
  {
    None = 0,
    Backspace = 8,
    Tab = 9,
    Return = 13,
    Escape = 27,
    Space = 32,
    Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
    A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    UpArrow = 273,
    DownArrow = 274,
    RightArrow = 275,
    LeftArrow = 276,
  }

  public static class Input
  {
    static readonly HashSet<KeyCode> _pressed = new HashSet<KeyCode>();
    static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
    static readonly HashSet<KeyCode> _up = new HashSet<KeyCode>();

    /// <summary>Host side: the key is down during the next frame and up in the frame after.</summary>
    public static void Press(KeyCode key) => _pressed.Add(key);

    public static bool GetKeyDown(KeyCode key) => _down.Contains(key);

    public static bool GetKey(KeyCode key) => _down.Contains(key);

    public static bool GetKeyUp(KeyCode key) => _up.Contains(key);

    public static bool GetMouseButtonDown(int button) => false;

    internal static void BeginFrame()
    {
      _down.UnionWith(_pressed);
      _pressed.Clear();
    }

    internal static void EndFrame()
    {
      _up.Clear();
      _up.UnionWith(_down);
      _down.Clear();
    }

    internal static void Reset()
    {
      _pressed.Clear();
      _down.Clear();
      _up.Clear();
    }
  }
}
