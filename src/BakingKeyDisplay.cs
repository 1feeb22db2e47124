/*
 * Shows a centred row of key sprites for the current baking combo and follows BreadBaker combo
 * events. A new combo rebuilds the row. Progress lights the keys entered so far. A failed combo
 * plays an error sound and releases every key.
 */
using System.Collections.Generic;
using UnityEngine;

public class BakingKeyDisplay : MonoBehaviour
{
  public GameObject keyPrefab;

  public float spacing = 0.75f;

  private List<KeySprite> _sprites = new List<KeySprite>();

  private bool _first = true;

  private void OnEnable()
  {
    BreadBaker.onNewCombo += Set;
    BreadBaker.onComboProgress += OnComboProgress;
    BreadBaker.onComboResult += OnComboResult;
  }

  private void OnDisable()
  {
    BreadBaker.onNewCombo -= Set;
    BreadBaker.onComboProgress -= OnComboProgress;
    BreadBaker.onComboResult -= OnComboResult;
  }

  private void OnComboResult(bool success)
  {
    if (!success)
    {
      AudioManager.PlaySFX("Error1");
      Reset();
    }
  }

  private void OnComboProgress(List<ComboKey> keys)
  {
    for (int i = 0; i < keys.Count; i++)
    {
      // Marks the first keys.Count sprites as pressed. This relies on the progress list being no
      // longer than the combo set up in Set.
      _sprites[i].WasPressed();
    }
  }

  private void Reset()
  {
    foreach (KeySprite sprite in _sprites)
    {
      sprite.Released();
    }
  }

  public void Clear()
  {
    _sprites.Clear();

    foreach (Transform child in transform)
    {
      Destroy(child.gameObject);
    }
  }

  public void Set(List<ComboKey> keys)
  {
    Clear();

    // The row is centred on this transform: with spacing 0.75 and 4 keys, startX = -1.5 + 0.375 =
    // -1.125, giving positions -1.125, -0.375, 0.375 and 1.125.
    float startX = (-spacing * (keys.Count / 2f)) + (spacing / 2f);
    for (int i = 0; i < keys.Count; i++)
    {
      GameObject item = Instantiate(keyPrefab, transform);

      item.transform.localPosition = new Vector3(startX, 0f, 0f);

      KeySprite key = item.GetComponent<KeySprite>();
      key.direction = keys[i];
      key.isPressed = false;

      startX += spacing;
      _sprites.Add(key);
    }
  }
}
