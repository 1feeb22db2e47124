/*
 * Runs the map screen's buttons and shop gating. Awake works out whether the shop has restocked
 * since the last saved visit and saves that as the "newShopItems" flag. Start can then override
 * the flag to false while the shop is still locked. The wagon found in the scene by name handles
 * starting and unlocking levels. A failed unlock shows the shop message.
 */
using UnityEngine;

public class UIMap : MonoBehaviour
{
    public GameObject zoneButton;
    public UIShopMessage shopMessage;
    public GameObject shopIcon;
    public GameObject shopLockIcon;

    private MapWagon _wagon;

    private void OnEnable()
    {
        MapWagon.onMapUnlockAttempt += UnlockMap;
    }

    private void OnDisable()
    {
        MapWagon.onMapUnlockAttempt -= UnlockMap;
    }

    private void Awake()
    {
        bool newItems = true;
        if (SD.Exists("shopVisit", SteamManager.Username))
        {
            // The visit time is stored as DateTime ticks; new items appear once at least
            // UserManager.ShopRestock minutes have passed, or when no visit was ever saved.
            System.DateTime lastShopVisit = new System.DateTime(SD.Load<long>("shopVisit", SteamManager.Username, 0));
            newItems = (System.DateTime.Now - lastShopVisit).TotalMinutes >= UserManager.ShopRestock;            
        }
        SD.Save<bool>("newShopItems", newItems, SteamManager.Username);
    }

    private void Start()
    {        
        //Lock shop until map 4 is complete
        Map shopUnlockLevel = MapManager.Instance.Get("Z1M4");
        // The shop opens once map Z1M4 has a rating above zero; otherwise the shop icon is hidden.
        if (shopUnlockLevel != null && shopUnlockLevel.Rating > 0) { shopLockIcon.SetActive(false); }
        else 
        { 
            shopIcon.SetActive(false); 
            //Turn notification icon off if shop is locked
            SD.Save<bool>("newShopItems", false, SteamManager.Username);
        }
        shopMessage.Hide();

        //Lock zones button until zone 1 is complete
        zoneButton.SetActive(MapManager.Instance.Get("Z1M10").Rating > 0);
        _wagon = GameObject.Find("Wagon").GetComponent<MapWagon>();
    }

    public void StartLevel() { _wagon.StartLevel(); }

    private void UnlockMap(int mapID)
    {
        UnlockLevel();
    }

    public void UnlockLevel()
    {
        if (!_wagon.UnlockLevel()) { shopMessage.Show(); }
    }

    public void TogglePaused() { TimeManager.Instance.TogglePaused(); }

    public void LoadShop()
    {
        // The shop icon being active is the lock state; the wagon's selection is saved before the
        // scene changes.
        if (shopIcon.activeSelf)
        {
            _wagon.SaveSelection();
            LoadManager.Instance.LoadScene("Shop");
        }
        else { AudioManager.PlaySFX("Error1"); }
    }
}
