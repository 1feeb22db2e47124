/*
 * Counts down on every baked event, whether it succeeded or not, and hides this object once the
 * count reaches zero or below.
 */
using UnityEngine;

public class UnbakedBread : MonoBehaviour
{
    public int number;

    void OnEnable()
    {
        BreadBaker.onBaked += OnBaked;
    }

    void OnDisable()
    {
        BreadBaker.onBaked -= OnBaked;
    }

    void OnBaked(bool success)
    {
        number--;

        if (number <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
