/*
 * Sets up one map level button from its Map record. It decides whether the level is playable from
 * the required map's rating and perfect flag, then shows or hides the art, stars, perfect medal
 * and lock sprite. While enabled it listens for map unlocks, and it raises a static selection
 * event that carries itself.
 */
using UnityEngine;

public class MapLevelButton : MonoBehaviour
{
    public int mapID;
    public bool isPlayable { get; set; }

    public string level = string.Empty;
    public int zoneRight = -1;
    public int zoneLeft = -1;
    private int _breadSold;
    private int _breadTaken;

    public GameObject art;

    public tk2dTextMesh textLevel;

    public tk2dSprite spriteStar1;
    public tk2dSprite spriteStar2;
    public tk2dSprite spriteStar3;
    public GameObject perfectMedal;
    public GameObject spriteLock;

    public MapLevelButton left;
    public MapLevelButton right;
    public MapLevelButton up;
    public MapLevelButton down;

    public MapSpline splineLeft;
    public MapSpline splineRight;
    public MapSpline splineUp;
    public MapSpline splineDown;

    public bool flipLeft;
    public bool flipRight;
    public bool flipUp;
    public bool flipDown;

    public delegate void MapLevelEvent(MapLevelButton level);
    public static event MapLevelEvent onSelected = null;

    public int BreadSold => _breadSold;
    public int BreadTaken => _breadTaken;
    public int Monies { get; private set; }
    public int Rating { get; private set; }
    public bool isLocked { get; set; }

    private void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled or destroyed button stops receiving
        // unlock callbacks from the static event.
        MapWagon.onMapUnlocked += OnUnlocked;
    }

    private void OnDisable()
    {
        MapWagon.onMapUnlocked -= OnUnlocked;
    }

    private void Start()
    {
        textLevel.text = this.level;

        var thisMap = MapManager.Instance.Get(mapID);

        bool isPerfect = false;
        if (thisMap != null)
        {
            Rating = thisMap.Rating;
            isPerfect = thisMap.isPerfect;

            Map otherMap = MapManager.Instance.Get(thisMap.RequiredMap);
            if (otherMap != null)
            {
                // RequiredRating 2 with the required map at 3 stars is playable, unless
                // RequiresPerfect is set and that map is not perfect. If Get does not find the
                // required map, the level is playable.
                isPlayable = (otherMap.Rating >= thisMap.RequiredRating && (!thisMap.RequiresPerfect || otherMap.isPerfect));
            } else
            {
                isPlayable = true;
            }

            // Visibility
            spriteLock.SetActive(thisMap.isLocked);
            isLocked = thisMap.isLocked;
        }

        // When Get finds no map, isPlayable and Rating keep their earlier values, so the art shows
        // only if isPlayable was already true.
        art.SetActive(isPlayable || (thisMap != null && !thisMap.Hidden));
        // Stars show only for playable levels, and the number filled equals Rating. Rating 2 fills
        // the first two stars and leaves the third empty.
        spriteStar1.gameObject.SetActive(isPlayable);
        spriteStar2.gameObject.SetActive(isPlayable);
        spriteStar3.gameObject.SetActive(isPlayable);
        perfectMedal.SetActive(isPerfect);

        // Rating
        spriteStar1.SetSprite(Rating >= 1 ? "map-starFilled" : "map-star");
        spriteStar2.SetSprite(Rating >= 2 ? "map-starFilled" : "map-star");
        spriteStar3.SetSprite(Rating >= 3 ? "map-starFilled" : "map-star");
    }

    private void Selected()
    {
        // Event
        onSelected?.Invoke(this);
    }

    private void OnUnlocked(int ID)
    {
        if(this.mapID == ID)
        {
            // Only the lock sprite changes here; isLocked keeps the value set in Start.
            spriteLock.SetActive(false);
        }
    }
}
