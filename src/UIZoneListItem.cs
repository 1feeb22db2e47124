/*
 * A zone entry in a list. It hides itself when its required map has a rating below 1, and on
 * selection it switches the saved zone and reloads the map scene.
 */
#pragma warning disable 0618
using UnityEngine;

public class UIZoneListItem : MonoBehaviour
{
    public Zone zone;
    public int requiredMap = -1;

    void Start()
    {
        if ( !IsValid() )
        {
            gameObject.SetActive( false );
        }
    }

    bool IsValid()
    {
        // A map that is not found counts as valid, so only an existing map with a low rating
        // blocks the zone.
        Map map = MapManager.Instance.Get( requiredMap );
        if ( map != null && map.Rating < 1 )
        {
            return false;
        }

        return true;
    }

    public void Select()
    {
        if ( !IsValid() ) return;

        // Only a change of zone saves it, along with the zone's first map as the selected map, and
        // loads MapLoader; picking the current zone does nothing.
        if ( SD.Load<int>( "currentZone", SteamManager.Username, 0 ) != ( int ) zone )
        {
            SD.Save( "currentZone", ( int ) zone, SteamManager.Username );
            SD.Save( "selectedMap", MapManager.Instance.GetFirstInZone( zone ).ID, SteamManager.Username );

            if ( LoadManager.Instance )
            {
                LoadManager.Instance.LoadScene( "MapLoader" );
            }
            else
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene( "MapLoader" );
            }
        }
    }
}
