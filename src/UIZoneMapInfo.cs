/*
 * An info panel for the map the wagon stops at. It hides while MapWagon reports movement, and on
 * map selection it shows the map name plus either lock details or progress stats.
 */
#pragma warning disable 0618
using UnityEngine;

public class UIZoneMapInfo : MonoBehaviour
{
    public GameObject window;
    public GameObject info;
    public tk2dTextMesh labelName;
    public tk2dTextMesh labelBreadSold;
    public tk2dTextMesh labelBreadTaken;
    public tk2dTextMesh labelMonies;
    public GameObject locked;
    public tk2dTextMesh labelTeabags;

    void OnEnable()
    {
        MapWagon.onTheMove += WagonMoving;
        MapWagon.onMapSelected += OnMapSelected;
    }

    void OnDisable()
    {
        MapWagon.onTheMove -= WagonMoving;
        MapWagon.onMapSelected -= OnMapSelected;
    }

    void WagonMoving()
    {
        window.SetActive( false );
    }

    void OnMapSelected( int mapID )
    {
        // Without a MapManager, or for an unknown map ID, nothing changes and the window keeps its
        // previous state.
        if ( MapManager.Instance )
        {
            Map map = MapManager.Instance.Get( mapID );
            if ( map != null )
            {
                labelName.text = map.Name.ToUpper();

                if(map.isLocked)
                {
                    info.SetActive( false );
                    locked.SetActive( true );
                    // A locked map shows owned teabags against the map's Teabags value, for
                    // example 12/30.
                    labelTeabags.text = UserManager.Teabags().ToString( "N0" ) + "/" + map.Teabags.ToString( "N0" );
                }
                else
                {
                    info.SetActive( true );
                    locked.SetActive( false );

                    // Bread sold and bread taken are both shown out of the SpawnOrder count, for
                    // example 7/20.
                    labelBreadSold.text = map.BreadSold + "/" + map.SpawnOrder.Count;
                    labelBreadTaken.text = map.BreadTaken + "/" + map.SpawnOrder.Count;
                    labelMonies.text = map.Monies.ToString( "N0" );
                }

                window.SetActive( true );
            }
        }
    }
}
