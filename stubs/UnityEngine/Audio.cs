// Stands in for Unity's engine runtime: silent audio clips and sources.
namespace UnityEngine
{
  public class AudioClip : Object
  {
    public float length { get; private set; }

    public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
      => new AudioClip { name = name, length = (float)lengthSamples / frequency };
  }

  /// <summary>Plays nothing; isPlaying stays true for the clip's length in unscaled time, or for ever when looping.</summary>
  public class AudioSource : Behaviour
  {
    bool _playing, _paused;
    float _start, _pausedAt;

    public AudioClip clip { get; set; }

    public bool loop { get; set; }

    public float volume { get; set; } = 1f;

    public bool isPlaying => _playing && !_paused && clip && (loop || Time.unscaledTime - _start < clip.length);

    public void Play()
    {
      _playing = true;
      _paused = false;
      _start = Time.unscaledTime;
    }

    public void Stop() => _playing = _paused = false;

    public void Pause()
    {
      if (!isPlaying) return;
      _paused = true;
      _pausedAt = Time.unscaledTime;
    }

    public void UnPause()
    {
      if (!_paused) return;
      _paused = false;
      _start += Time.unscaledTime - _pausedAt;
    }
  }
}
