// Stands in for UnityEngine.Random.
namespace UnityEngine
{
  public static class Random
  {
    private static System.Random _random = new System.Random();

    /// <summary>
    /// Restarts the sequence from a seed, so that a run can be repeated.
    /// </summary>
    public static void InitState(int seed)
    {
      _random = new System.Random(seed);
    }

    /// <summary>
    /// A float in [min, max].
    /// </summary>
    public static float Range(float min, float max)
    {
      return min + (max - min) * (float)_random.NextDouble();
    }

    /// <summary>
    /// An int in [min, max): the upper bound is excluded; min when the range is empty.
    /// </summary>
    public static int Range(int min, int max)
    {
      return max > min ? _random.Next(min, max) : min;
    }
  }
}
