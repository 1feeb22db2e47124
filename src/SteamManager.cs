using Steamworks;
using UnityEngine;

/// <summary>
/// Persistent sign-in through Steam. Username keys all user data, so it is set in Awake and kept
/// for the run; "offline" when Steam does not start.
/// </summary>
public class SteamManager : MonoBehaviour
{
  public delegate void SteamEvent(string username);
  public static event SteamEvent onInitialized;

  public static SteamManager Instance { get; private set; }
  public static bool isInitialized { get; private set; }
  public static string Username { get; private set; } = "offline";
  public static string UserID { get; private set; } = "0";

  #region Unity methods

  private void Awake()
  {
    Instance = this;
    DontDestroyOnLoad(gameObject);

    isInitialized = SteamAPI.Init();

    if (isInitialized)
    {
      Username = SteamFriends.GetPersonaName();
      UserID = SteamUser.GetSteamID().m_SteamID.ToString();
    }
  }

  /// <summary>
  /// Raised here rather than in Awake so that listeners have subscribed in their OnEnable.
  /// </summary>
  private void Start()
  {
    if (isInitialized)
      onInitialized?.Invoke(Username);
  }

  private void Update()
  {
    if (isInitialized)
      SteamAPI.RunCallbacks();
  }

  private void OnDestroy()
  {
    if (isInitialized)
      SteamAPI.Shutdown();
  }

  #endregion
}
