// Stands in for Unity's engine runtime: Time, advanced by the fixed frame step of Engine.Frame().
namespace UnityEngine
{
  public static class Time
  {
    static float _timeScale = 1f;
    // Summed in double so that the clock does not drift over long runs.
    static double _time, _unscaledTime;

    public static float deltaTime { get; private set; }

    public static float unscaledDeltaTime { get; private set; }

    public static float time => (float)_time;

    public static float unscaledTime => (float)_unscaledTime;

    public static float timeScale { get => _timeScale; set => _timeScale = value; }

    internal static void Advance(float step)
    {
      unscaledDeltaTime = step;
      deltaTime = step * _timeScale;
      _time += (double)step * _timeScale;
      _unscaledTime += step;
    }

    internal static void Reset()
    {
      _timeScale = 1f;
      deltaTime = unscaledDeltaTime = 0f;
      _time = _unscaledTime = 0;
    }
  }
}
