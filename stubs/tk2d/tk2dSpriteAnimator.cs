// Stands in for 2D Toolkit's tk2dSpriteAnimator: steps through placeholder clips at their fps and raises
// the frame events and the completion of Once clips.
using System;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
  public tk2dSpriteAnimation Library;
  /// <summary>
  /// Name of the clip Play() starts with.
  /// </summary>
  public string DefaultClip;
  public bool playAutomatically;

  public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
  public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

  private tk2dSpriteAnimationClip _clip;
  private int _frame;
  // Progress through the current frame, in frames.
  private float _time;
  private bool _playing;
  private bool _paused;

  /// <summary>
  /// The clip playing or last played (null before any).
  /// </summary>
  public tk2dSpriteAnimationClip CurrentClip
  {
    get { return _clip; }
  }

  public virtual tk2dBaseSprite Sprite
  {
    get { return GetComponent<tk2dBaseSprite>(); }
  }

  private void Start()
  {
    if (playAutomatically)
      Play(DefaultClip);
  }

  private void Update()
  {
    UpdateAnimation(Time.deltaTime);
  }

  #region Playing

  /// <summary>
  /// Plays the current clip, or the default one if none has played yet.
  /// </summary>
  public void Play()
  {
    Play(_clip != null ? _clip.name : DefaultClip);
  }

  /// <summary>
  /// A clip that is already playing goes on; a clip not in the library is not played.
  /// </summary>
  public void Play(string name)
  {
    tk2dSpriteAnimationClip clip = ClipNamed(name);
    if (clip != null && !(clip == _clip && _playing))
      Begin(clip, 0);
  }

  /// <summary>
  /// Restarts the current (or default) clip from a frame.
  /// </summary>
  public void PlayFromFrame(int frame)
  {
    PlayFromFrame(_clip != null ? _clip.name : DefaultClip, frame);
  }

  public void PlayFromFrame(string name, int frame)
  {
    tk2dSpriteAnimationClip clip = ClipNamed(name);
    if (clip != null)
      Begin(clip, frame);
  }

  public void Pause()
  {
    _paused = true;
  }

  public void Resume()
  {
    _paused = false;
  }

  public void Stop()
  {
    _playing = false;
  }

  public void StopAndResetFrame()
  {
    _playing = false;
    _frame = 0;
    _time = 0f;
  }

  public void SetFrame(int currFrame)
  {
    if (_clip != null)
    {
      _time = 0f;
      Enter(currFrame % _clip.frames.Length);
    }
  }

  /// <summary>
  /// Advances by deltaTime seconds: a Loop clip wraps; a Once clip stops after its last frame and completes.
  /// </summary>
  public void UpdateAnimation(float deltaTime)
  {
    if (!_playing || _paused)
      return;
    tk2dSpriteAnimationClip clip = _clip;
    _time += deltaTime * clip.fps;
    while (_time >= 1f && _playing && !_paused && _clip == clip)
    {
      _time -= 1f;
      if (_frame + 1 < clip.frames.Length)
        Enter(_frame + 1);
      else if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop)
        Enter(0);
      else
      {
        _playing = false;
        if (AnimationCompleted != null)
          AnimationCompleted(this, clip);
      }
    }
  }

  #endregion

  #region Private methods

  private tk2dSpriteAnimationClip ClipNamed(string name)
  {
    if (Library == null || Library.clips == null)
      return null;
    return Array.Find(Library.clips, c => c.name == name);
  }

  private void Begin(tk2dSpriteAnimationClip clip, int frame)
  {
    _clip = clip;
    _playing = true;
    _time = 0f;
    Enter(frame);
  }

  private void Enter(int frame)
  {
    _frame = frame;
    tk2dSpriteAnimationFrame f = _clip.frames[frame];
    if ((f.triggerEvent || !string.IsNullOrEmpty(f.eventInfo)) && AnimationEventTriggered != null)
      AnimationEventTriggered(this, _clip, frame);
  }

  #endregion
}
