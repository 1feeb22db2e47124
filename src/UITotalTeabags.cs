/*
 * Shows the teabag total and animates it upward after each purchase. OnBuyItem sets a start and a
 * target value. Update then eases the label between them over adjustmentSpeed seconds along the
 * curve, and plays a tick sound whenever the shown integer changes.
 */
using UnityEngine;

public class UITotalTeabags : MonoBehaviour
{
    public tk2dTextMesh label;
    public AnimationCurve adjustmentCurve;
    public float adjustmentSpeed = 0.5f;

    float _time;
    int _current;
    int _from;
    int _to;

    void OnEnable()
    {
        UIShopTeabags.onPurchase += OnBuyItem;
    }

    void OnDisable()
    {
        UIShopTeabags.onPurchase -= OnBuyItem;
    }

    void Start()
    {
        // Starting _time at adjustmentSpeed means no animation is running.
        _time = adjustmentSpeed;
        _current = UserManager.Teabags();
        label.text = _current.ToString("N0");
    }

    void Update()
    {
        if (_time < adjustmentSpeed)
        {
            _time += Time.deltaTime;

            int curValue = _current;
            _current = Mathf.FloorToInt(Mathf.Lerp(_from, _to, adjustmentCurve.Evaluate(_time / adjustmentSpeed)));
            if (curValue != _current)
            {
                AudioManager.PlaySFX("UITick");
            }
            label.text = _current.ToString("N0");
        }
    }

    void OnBuyItem(int amount)
    {
        // Once a purchase has set a target, the count jumps to it before the next animation
        // starts, so amounts add up. For example, from 100, buys of 20 and then 5 animate to 120
        // and then from 120 to 125.
        if (_to > 0)
        {
            _current = _to;
        }

        _from = _current;
        _to = _current + amount;
        _time = 0;
    }
}
