/*
 * A window for choosing a teabag amount in steps of stack, at 40 monies per teabag. Show caps the
 * amount at the teabags still unowned. Up and Down cycle through multiples of stack, wrapping at
 * the ends. Confirm spends the monies, adds the teabags, raises onPurchase with the amount and
 * closes the window.
 */
using UnityEngine;

public class UIShopTeabags : UIWindow
{
    public delegate void TeabagEvent( int amount );
    public static event TeabagEvent onPurchase;

    public tk2dTextMesh labelAmount;
    public tk2dTextMesh labelCost;
    public UINavigator amountNav;
    public int stack = 5;

    int _current = 1;
    int _max;

    protected override void Start()
    {
        base.Start();

        _current = stack;
    }

    protected override void Update()
    {
        if ( amountNav.isSelected )
        {
            if ( _keys.NavUp.WasPressed )
            {
                IncreaseAmount();
            }

            if ( _keys.NavDown.WasPressed )
            {
                DecreaseAmount();
            }

            if ( _keys.Confirm.WasPressed )
            {
                Purchase();
            }
        }

        base.Update();
    }

    public void IncreaseAmount()
    {
        // With stack 5 and _max 12, 10 becomes 15, which passes the cap and wraps back to 5.
        _current += stack;
        if ( _current > _max )
        {
            _current = stack;
        }

        UpdateUI();
    }

    public void DecreaseAmount()
    {
        // From 5 the amount reaches 0 and wraps to _max, which need not be a multiple of stack.
        _current -= stack;
        if ( _current <= 0 )
        {
            _current = _max;
        }

        UpdateUI();
    }

    void UpdateUI()
    {
        labelAmount.text = _current.ToString();
        labelCost.text = ( _current * 40 ).ToString( "N0" );
    }

    public void Purchase()
    {
        if ( UserManager.SpendMonies( Price() ) )
        {
            UserManager.AddTeabags( _current );

            if ( onPurchase != null )
            {
                onPurchase.Invoke( _current );
            }

            Hide();
        }
        else
        {
            AudioManager.PlaySFX( "Error1" );
        }
    }

    int Price()
    {
        return _current * 40;
    }

    public override void Show()
    {
        // The cap is the total teabags across maps minus the ones already owned, and the current
        // amount is clamped between stack and that cap.
        _max = MapManager.Instance.TotalTeabags() - UserManager.Teabags();
        _current = Mathf.Clamp( _current, stack, _max );
        UpdateUI();

        base.Show();
    }
}
