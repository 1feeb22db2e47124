// Stands in for Unity's engine runtime: ParticleSystem, which shows nothing and only keeps whether it plays.
namespace UnityEngine
{
  public class ParticleSystem : Component
  {
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;

    public void Stop() => isPlaying = false;
  }
}
