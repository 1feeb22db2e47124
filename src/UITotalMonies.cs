using UnityEngine;

/// <summary>
/// This class handles the visual count of total monies.
/// </summary>
public class UITotalMonies : MonoBehaviour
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
        UIShopItem.onPurchase += OnBuyItem;
        UIShopTeabags.onPurchase += OnTeabags;
        MoniesObject.onMonies += OnMonies;
    }

    void OnDisable()
    {
        UIShopItem.onPurchase -= OnBuyItem;
        UIShopTeabags.onPurchase -= OnTeabags;
        MoniesObject.onMonies -= OnMonies;
    }

    void Start()
    {
        _time = adjustmentSpeed;
        // RewardMonies is subtracted so the count starts below the saved total; the difference is
        // then added through OnMonies.
        _current = SD.Load<int>("monies", SteamManager.Username, 0) - UnlockManager.RewardMonies;
        label.text = _current.ToString("N0");
    }

    void Update()
    {
        if (_time < adjustmentSpeed)
        {
            _time += Time.deltaTime;

            int curValue = _current;
            // With _from 1000, _to 600 and a curve value of 0.5 this shows 800; once _time reaches
            // adjustmentSpeed the animation stops.
            _current = Mathf.FloorToInt(Mathf.Lerp(_from, _to, adjustmentCurve.Evaluate(_time / adjustmentSpeed)));
            if(curValue != _current)
			{
                AudioManager.PlaySFX("UITick");
            }
            label.text = _current.ToString("N0");
        }
    }

    void OnMonies(int amount)
    {
        // Added at once without animating, and a running animation overwrites this value on its
        // next frame.
        _current += amount;
        label.text = _current.ToString("N0");
    }

    void OnTeabags(int amount)
	{
        // Each teabag is charged at 40 monies, so buying 5 deducts 200.
        OnBuyItem(0, amount * 40);

    }

    void OnBuyItem(int ID, int cost)
    {
		// If a previous animation is still running, it jumps to its target first so purchases add
		// up instead of restarting from a partly animated value.
		if (_time < adjustmentSpeed)
		{
			_current = _to;
		}

		_from = _current;
		_to = _current - cost;
		_time = 0;
	}
}
