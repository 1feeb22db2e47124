/*
 * Shows a popup for each unlock that UnlockManager announces, with one container for each kind:
 * baker, palette, achievement, bonus level or trinket. For every kind except a plain message, it
 * hides all containers, fills and shows the matching one, plays a sound and registers a window
 * with WindowManager. Achievement unlocks also spawn pooled coin objects that fly from moniesSpawn
 * to moniesEnd. Hide, which Start also calls, closes the popup, clears UnlockManager's busy flag
 * and removes the window.
 */
#pragma warning disable 0618
using TordaVio;
using UnityEngine;

public class UIUnlock : MonoBehaviour
{
    public GameObject mainContainer;
    [Header("Baker")]
    public GameObject containerBaker;
    public tk2dTextMesh labelBakerName;
    public tk2dSpriteAnimator animatorBaker;
    [Header("Palette")]
    public GameObject containerPalette;
    public tk2dTextMesh labelPaletteName;
    public Renderer spriteColor;
    [Header("Achievement")]
    public GameObject containerAchievement;
    public tk2dTextMesh labelAchievementName;
    public tk2dSprite spriteAchievement;
    public Transform moniesSpawn;
    public Transform moniesEnd;
    public string largeMoniesPrefab;
    public string smallMoniesPrefab;
    [Header("Bonus")]
    public GameObject containerBonusLevel;
    [Header("Trinket")]
    public GameObject containerSkull;
    public tk2dTextMesh labelSkullName;
    public tk2dSpriteAnimator animatorSkull;

    void OnEnable()
    {
        UnlockManager.onUnlock += OnUnlock;
    }

    void OnDisable()
    {
        UnlockManager.onUnlock -= OnUnlock;
    }

    void Start()
    {
        Hide();
    }

    void OnUnlock( UnlockedItem item )
    {
        // Message unlocks produce no popup here.
        if ( item.Type == UnlockType.Message )
        {
            return;
        }

        // All containers are reset so one left from a previous unlock does not stay visible.
        mainContainer.SetActive( true );
        containerBaker.SetActive( false );
        containerPalette.SetActive( false );
        containerAchievement.SetActive( false );
        containerBonusLevel.SetActive( false );
        containerSkull.SetActive( false );

        switch ( item.Type )
        {
            case UnlockType.Baker:
                containerBaker.SetActive( true );
                labelBakerName.text = item.Name;
                animatorBaker.Play( item.Sprite );
                break;

            case UnlockType.Palette:
                containerPalette.SetActive( true );
                labelPaletteName.text = item.Name;
                // The index goes into a per-renderer property block so the shared material stays
                // unchanged; reading the block first keeps any properties already set on it.
                MaterialPropertyBlock block = new MaterialPropertyBlock();
                spriteColor.GetPropertyBlock( block );
                block.SetFloat( "_Palette", item.Index );
                spriteColor.SetPropertyBlock( block );
                break;

            case UnlockType.Achievement:
                containerAchievement.SetActive( true );
                labelAchievementName.text = item.Name;
                spriteAchievement.SetSprite( item.Sprite );
                SpawnMonies( item.Name );
                break;

            case UnlockType.HiddenLevel:
                containerBonusLevel.SetActive( true );
                break;

            case UnlockType.Trinket:
                containerSkull.SetActive( true );
                labelSkullName.text = item.Name;
                animatorSkull.Play( item.Sprite );
                break;
        }

        AudioManager.PlaySFX( "Unlock" );
        // This is counted here and released in Hide, so every popup shown should be closed through
        // Hide.
        WindowManager.Instance.AddWindow();
    }

    void SpawnMonies( string achievementName )
    {
        // The achievement is looked up by the unlock's name; if none is found, no coins spawn.
        Achievement achievement = AchievementManager.Instance.Get( achievementName );
        if ( achievement != null )
        {
            // calculate total monies
            int monies = 0;
            // Only Monies rewards count toward the coins that fly to the counter.
            foreach ( Reward reward in achievement.Rewards )
            {
                if ( reward.type == RewardType.Monies )
                {
                    monies += reward.value;
                }
            }

            if ( monies > 0 )
            {
                // calculate the amount of large bags
                int larges = Mathf.FloorToInt( monies / 500f );

                // calculate the amount of small bags
                int smalls = monies % 500;

                // For 1250 monies, larges is 2 and each is worth 500, while smalls is 250, so 250
                // small objects spawn, one for each leftover unit.
                for ( int i = 0; i < larges; i++ )
                {
                    MoniesObject l = PoolShark.Spawn( largeMoniesPrefab, moniesSpawn.position, null, false ).GetComponent<MoniesObject>();
                    l.endPoint = moniesEnd.position;
                    l.value = 500;
                }

                for ( int i = 0; i < smalls; i++ )
                {
                    // Small objects get only an end point; their value is not assigned here.
                    MoniesObject s = PoolShark.Spawn( smallMoniesPrefab, moniesSpawn.position, null, false ).GetComponent<MoniesObject>();
                    s.endPoint = moniesEnd.position;
                }
            }
        }
    }

    public void Hide()
    {
        // Hide also runs from Start, so it checks that an UnlockManager instance exists before
        // clearing.
        if ( UnlockManager.Instance )
        {
            UnlockManager.Instance.ClearBusy();
        }

        mainContainer.SetActive( false );

        WindowManager.Instance.RemoveWindow();
    }
}
