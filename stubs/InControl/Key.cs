// Stands in for InControl's Key enum: the letters, arrows, Return, Escape and Space; each maps to the
// UnityEngine.KeyCode of the same name.
namespace InControl
{
  public enum Key
  {
    A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    UpArrow,
    DownArrow,
    LeftArrow,
    RightArrow,
    Return,
    Escape,
    Space
  }
}
