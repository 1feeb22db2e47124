/*
 * Runs the title screen. Start hides the settings, early-access and theater panels, waits frame by
 * frame for the early-access check to finish, then shows the unlock button only to users who have
 * access and have not claimed the content. Opening settings, the theater or the unlock panel
 * raises the UIManager level, and closing lowers it. The settings panel reports its closing
 * through UISettings.onClosed, which is subscribed only while this object is enabled.
 */
using System.Collections;
using UnityEngine;

public class UITitle : MonoBehaviour
{
    public GameObject settings;
    public UINavigator startButton;
    public UINavigator earlyAccessButton;
    public GameObject earlyAccessUnlocks;
    public GameObject theaterWindow;

    private int _palette = 1;

    void OnEnable()
    {
        UISettings.onClosed += OnSettingsClosed;
    }

	void OnDisable()
	{
        UISettings.onClosed -= OnSettingsClosed;
    }

    /// <summary>
    /// Declared as IEnumerator so Unity runs Start as a coroutine, which lets it yield until the
    /// early-access check finishes.
    /// </summary>
    IEnumerator Start()
    {
        // The value is read into _palette but nothing in this class uses it.
        _palette = SettingsManager.Instance.CurrentPalette;
        settings.SetActive(false);
        earlyAccessButton.gameObject.SetActive(false);
        earlyAccessUnlocks.SetActive(false);
        theaterWindow.SetActive(false);
        
        while (EarlyAccessManager.Instance.isChecking)
        {
            yield return new WaitForEndOfFrame();
        }

        earlyAccessButton.gameObject.SetActive(EarlyAccessManager.Instance.hasAccess && !SD.Load<bool>("unlockedEAContent", SteamManager.Username, false));
    }

    public void StartGame()
    {
        LoadManager.Instance.LoadScene("MapLoader");
    }

    public void Quit()
    {
        Application.Quit();
    }

    void OnSettingsClosed()
	{
        UIManager.Instance.DecreaseLevel();
    }

    public void Settings()
    {
        UIManager.Instance.IncreaseLevel();
        settings.SetActive(true);
    }

    public void UnlockEarlyAccessContent()
    {
        // This is the same condition Start uses, so the content is claimed once; the
        // unlockedEAContent flag is saved only after every early-access baker and palette has been
        // unlocked.
        if (EarlyAccessManager.Instance.hasAccess && !SD.Load<bool>("unlockedEAContent", SteamManager.Username, false))
        {
            // If selected, move off of button
            if(earlyAccessButton.isSelected)
			{
                // Focus is handed to the start button because the early-access button is about to
                // be deactivated.
                earlyAccessButton.Deselect();
                startButton.Select();
            }

            earlyAccessButton.gameObject.SetActive(false);
            earlyAccessUnlocks.SetActive(true);
            // Raises the level for the unlock panel; HideEarlyAccessContent lowers it again, so
            // the two calls pair up.
            UIManager.Instance.IncreaseLevel();
            AudioManager.PlaySFX("Unlock");

            // Bakers
            foreach (Baker baker in BakerManager.Instance.Bakers)
            {
                if (baker.EarlyAccess)
                {
                    UserManager.UnlockBaker(baker, false);
                }
            }

            // Palettes
            foreach (Palette palette in PaletteManager.Instance.Palettes)
            {
                if (palette.EarlyAccess)
                {
                    UserManager.UnlockPalette(palette, false);
                }
            }

            SD.Save<bool>("unlockedEAContent", true, SteamManager.Username);
        }
    }

    public void HideEarlyAccessContent()
    {
        UIManager.Instance.DecreaseLevel();
        earlyAccessUnlocks.SetActive(false);
    }

    public void OpenDiscord()
    {
        Application.OpenURL("https://discord.gg/DISCORD_INVITE");
    }

    public void OpenForum()
    {
        Application.OpenURL("https://steamcommunity.com/app/STEAM_APP_ID/discussions/");
    }

    public void ShowTheater()
    {
        UIManager.Instance.IncreaseLevel();
        theaterWindow.SetActive(true);
    }

    public void HideTheater()
    {
        UIManager.Instance.DecreaseLevel();
        theaterWindow.SetActive(false);
    }
}
