/*
 * Draws one key of a combo row, showing either its pressed or its unpressed child and setting
 * every arrow to the clip named "key" plus its direction.
 */
using UnityEngine;

public class KeySprite : MonoBehaviour
{
    public ComboKey direction;
    public tk2dSprite[] arrows;
    public GameObject unpressed;
    public GameObject pressed;
    /// <summary>
    /// Read only in Start, so it must be set before the first frame, as Set does straight after
    /// Instantiate.
    /// </summary>
    public bool isPressed;

    void Start()
    {
        unpressed.SetActive(!isPressed);
        pressed.SetActive(isPressed);

        foreach (var arrow in arrows)
        {
            arrow.SetSprite($"key{direction}");
        }
    }

    public void WasPressed()
    {
        // The sound plays only on the change from unpressed to pressed.
        if (!pressed.activeSelf)
        {
            unpressed.SetActive(false);
            pressed.SetActive(true);
            AudioManager.PlaySFX("KeyPress");
        }
    }

    public void Released()
    {
        isPressed = false;
        unpressed.SetActive(true);
        pressed.SetActive(false);
    }
}
