/*
 * Reveals the text mesh one character at a time by raising maxChars. It uses unscaled time, so
 * typing continues while paused. Each character waits speed seconds, plus puncuationDelay if it is
 * in puncuation, and plays the hover sound. Spaces appear at once and silently. Enabling again
 * restarts from the first character.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextTyper : MonoBehaviour
{
  public float speed = 0.05f;
  public float puncuationDelay;
  public List<char> puncuation = new List<char>();

  private List<char> _skips = new List<char>();

  private tk2dTextMesh _label;

  private int _chars;
  private int _maxChars;
  private float _time;

  #region Unity methods

  private void OnEnable()
  {
    _chars = 0;
    _time = 0;

    if (_label)
    {
      _maxChars = _label.NumTotalCharacters();
      _label.maxChars = 0;
    }
  }

  private void Awake()
  {
    _label = GetComponent<tk2dTextMesh>();

    _maxChars = _label.NumTotalCharacters();
    _label.maxChars = 0;

    _skips.Add(' ');
  }

  private void Update()
  {
    if (_chars < _maxChars)
    {
      _time += Time.unscaledDeltaTime;

      var skip = _chars < _label.text.Length && _skips.Contains(_label.text[_chars]);
      var extraDelay = _chars < _label.text.Length && puncuation.Contains(_label.text[_chars]) ? puncuationDelay : 0;
      if (_time >= speed + extraDelay || skip)
      {
        if (!skip)
          AudioManager.PlaySFX("Hover");

        _time = 0;
        ++_chars;
        _label.maxChars = _chars;
      }
    }
  }

  #endregion
}
