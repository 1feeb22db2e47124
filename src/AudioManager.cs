/*
 * Plays music and jingles through one AudioSource held in static fields, so the static methods act
 * on whichever instance ran Awake last. PlayMusic starts a non-looping intro and stores the loop
 * clip. Update then switches to the loop once the intro has stopped and the time scale is above
 * zero. Pause events pause and resume the source.
 */
using UnityEngine;
using TordaVio;

public class AudioManager : MonoBehaviour
{
    // PRIVATE MEMBERS

    static AudioSource _source;
    static AudioClip _loop;

    void OnEnable()
    {
        TimeManager.onPaused += OnPaused;
    }

    void OnDisable()
    {
        TimeManager.onPaused -= OnPaused;
    }

    void Awake()
    {
        _source = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (_loop != null)
        {
            if (!_source.isPlaying && Time.timeScale > 0)
            {
                _source.clip = _loop;
                _source.loop = true;
                _source.Play();
                _loop = null;
            }
        }
    }

    public static void PlaySFX(string sfxName)
    {
        PoolShark.Spawn("sfx" + sfxName, null, false);
    }

    public static void PlayJingle(AudioClip clip)
    {
        if (_source && clip)
        {
            StopMusic();
            _source.clip = clip;
            _source.loop = false;
            _source.Play();
        }
    }

    public static void PlayMusic(AudioClip intro, AudioClip loop)
    {
        // The call is ignored when either clip is already on the source, so repeated calls for the
        // same track do not restart it.
        if (_source && intro && loop && _source.clip != intro && _source.clip != loop)
        {
            _source.clip = intro;
            _source.loop = false;
            _source.Play();
            _loop = loop;
        }
    }

    public static void StopMusic()
    {
        if (_source)
        {
            _loop = null;
            _source.Stop();
            _source.clip = null;
        }
    }

    // Handlers

    void OnPaused(bool isPaused, bool showMenu)
    {
        if (isPaused) { _source.Pause(); }
        else { _source.UnPause(); }
    }
}
