/*
 * Runs one shop slot that sells either a trinket or teabags, and shows its price, its sprite or a
 * sold-out marker. Set or SetTeabag fills the slot. The navigator's onSelected reveals the buy
 * button and raises the static onSelected so listeners learn which slot was picked. Pressing
 * Confirm while the slot is selected and active calls Purchase. For a trinket, Purchase spends
 * monies and unlocks it; for a teabag slot it only raises onPurchase with ID -1. Teabag slots also
 * listen to UIShopTeabags.onPurchase and turn sold out once the player owns as many teabags as the
 * maps total.
 */
#pragma warning disable 0618
using System;
using UnityEngine;

public class UIShopItem : MonoBehaviour
{
    /// <summary>
    /// Receives the slot, its trinket (null after a sale or if Set never stored one) and whether it
    /// is a teabag slot.
    /// </summary>
    public delegate void ShopItemEvent( UIShopItem item, Trinket trinket, bool teabag );
    public static event ShopItemEvent onSelected;

    /// <summary>
    /// ID is the sold trinket's ID and cost is its price; a teabag slot sends -1 and 0.
    /// </summary>
    public delegate void ShopPurchaseEvent( int ID, int cost );
    public static event ShopPurchaseEvent onPurchase;
    /// <summary>
    /// Only used for the label; UIShopTeabags charges its own fixed 40 per teabag.
    /// </summary>
    public int teabagCost = 40;
    public bool teabag;
    public tk2dTextMesh labelPrice;
    public tk2dSpriteAnimator spriteItem;
    public UINavigator nav;
    public GameObject buyButton;
    public GameObject soldOut;

    Trinket _trinket;

    UIKeys _keys;
    bool _selected;

    void OnEnable()
    {
        // The subscription is removed in OnDisable, so a disabled slot ignores teabag purchases.
        UIShopTeabags.onPurchase += OnTeabagPurchase;
    }

    void OnDisable()
    {
        UIShopTeabags.onPurchase -= OnTeabagPurchase;
    }

    void Awake()
    {
        buyButton.SetActive( false );
        nav.onSelected += Selected;
    }

    void Start()
    {
        _keys = UIKeys.Create();
    }

    void Update()
    {
        if ( !TimeManager.isPaused )
        {
            // Selection is edge-detected so Hover plays once when selection arrives, not every
            // frame.
            if ( nav.isSelected && !_selected )
            {
                AudioManager.PlaySFX( "Hover" );
                _selected = true;
            }

            if ( !nav.isSelected && _selected )
            {
                _selected = false;
            }

            // A purchase needs the slot to be both selected and active in its navigator.
            if ( nav.isSelected && nav.isActive )
            {
                if ( _keys.Confirm.WasPressed )
                {
                    Purchase();
                }
            }
        }
    }

    void OnTeabagPurchase( int amount )
    {
        // Only teabag slots react, and the slot stops being one once its sold-out state is shown.
        if ( teabag && UserManager.Teabags() >= MapManager.Instance.TotalTeabags() )
        {
            teabag = false;
            spriteItem.gameObject.SetActive( false );
            soldOut.SetActive( true );
            labelPrice.text = "-";
        }
    }

    public void Purchase()
    {
        // A teabag slot charges nothing here and only notifies listeners.
        if ( teabag )
        {
            if ( onPurchase != null )
            {
                onPurchase.Invoke( -1, 0 );
            }
            return;
        }

        if ( _trinket != null )
        {
            if ( UserManager.SpendMonies( _trinket.Price ) )
            {
                UserManager.UnlockTrinket( _trinket, false );

                AchievementManager.Instance.CheckTrinketProgress();

                if (onPurchase != null)
                {
                    onPurchase.Invoke( _trinket.ID, _trinket.Price );
                }

                soldOut.SetActive( true );
                spriteItem.gameObject.SetActive( false );
                labelPrice.text = "-";
                // With _trinket cleared, any later Purchase on this slot plays the error sound.
                _trinket = null;
            }
            else
            {
                AudioManager.PlaySFX("Error1");
            }
        }
        else
        {
            AudioManager.PlaySFX( "Error1" );
        }
    }

    void Selected()
    {
        buyButton.SetActive( true );

        if ( onSelected != null )
        {
            onSelected.Invoke( this, _trinket, teabag );
        }
    }

    public void Deselect()
    {
        nav.Deselect( true );
        buyButton.SetActive( false );
    }

    public void SetTeabag()
    {
        // When every teabag is owned the slot shows sold out and the teabag flag is left
        // unchanged.
        if ( UserManager.Teabags() >= MapManager.Instance.TotalTeabags() )
        {
            soldOut.SetActive( true );
            spriteItem.gameObject.SetActive( false );
            labelPrice.text = "-";
            return;
        }

        teabag = true;
        labelPrice.text = teabagCost.ToString( "N0" );
        spriteItem.Play( "TrinketTeabags" );
        soldOut.SetActive( false );
    }

    public void Set( Trinket trinket )
    {
        if ( trinket != null )
        {
            Debug.Log( "[UIShopItem] " + trinket.Name );
            _trinket = trinket;
            labelPrice.text = trinket.Price.ToString( "N0" );
            // The animation clip name is "Trinket" followed by the trinket's Type.
            spriteItem.Play( "Trinket" + trinket.Type );
            soldOut.SetActive( false );
        }
        else
        {
            soldOut.SetActive( true );
            spriteItem.gameObject.SetActive( false );
            labelPrice.text = "-";
        }
    }
}
