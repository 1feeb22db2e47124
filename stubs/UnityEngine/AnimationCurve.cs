// Stands in for UnityEngine.AnimationCurve and UnityEngine.Keyframe.
namespace UnityEngine
{
  public struct Keyframe
  {
    public float time;
    public float value;

    public Keyframe(float time, float value)
    {
      this.time = time;
      this.value = value;
    }
  }

  public class AnimationCurve
  {
    private readonly Keyframe[] _keys;

    /// <summary>
    /// Keys in ascending time order.
    /// </summary>
    public AnimationCurve(params Keyframe[] keys)
    {
      _keys = keys;
    }

    /// <summary>
    /// Straight lines between the keys; the first and last values hold outside them (0 with no keys).
    /// </summary>
    public float Evaluate(float time)
    {
      if (_keys.Length == 0)
        return 0f;
      if (time <= _keys[0].time)
        return _keys[0].value;
      for (int i = 1; i < _keys.Length; i++)
      {
        if (time < _keys[i].time)
        {
          Keyframe a = _keys[i - 1];
          Keyframe b = _keys[i];
          return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
        }
      }
      return _keys[_keys.Length - 1].value;
    }
  }
}
