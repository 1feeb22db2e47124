/// <summary>
/// A map's music; each type owns four clips of MusicPlayer.clips.
/// </summary>
public enum MapMusicType
{
  Normal,
  Boss
}
