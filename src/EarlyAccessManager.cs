/*
 * Decides whether the user may see early-access content. In the editor, access is granted at once.
 * Elsewhere, access starts denied and isChecking stays true until a server check finishes. When
 * SteamManager reports initialization, a coroutine posts the username and user ID as a form and
 * waits for the reply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class EarlyAccessManager : MonoBehaviour
{
    // PUBLIC ACCESS

    public bool hasAccess { get; private set; }
    public bool isChecking { get; private set; }

    public static EarlyAccessManager Instance { get; private set; }

    // METHODS

    void OnEnable()
    {
        SteamManager.onInitialized += OnSteamInit;
    }

    void OnDisable()
    {
        SteamManager.onInitialized -= OnSteamInit;
    }

    void Awake()
    {
        Instance = this;

        // enable early access contents in editor
        hasAccess = Application.isEditor; 
        isChecking = !(Application.isEditor);
    }

    // LOGGING

    void Log(string message)
    {
        Debug.Log("[EarlyAccessManager] " + message);
    }

    // Steam

    void OnSteamInit(string username)
    {
        Log("Steam initialized, checking for EA Content access...");
        StartCoroutine(EarlyAccessContent());
    }

    IEnumerator EarlyAccessContent()
    {
        yield return StartCoroutine(CheckForAccess());
    }

    // DB

    IEnumerator CheckForAccess()
    {
        Log("Checking database for user ID...");
        WWWForm form = new WWWForm();
        form.AddField("Username", SteamManager.Username);
        form.AddField("ID", SteamManager.UserID);

        UnityWebRequest request = UnityWebRequest.Post("http://www.games-studio.example/bakery/check.php", form);
        yield return request.SendWebRequest();

        Log(request.downloadHandler.text);

        // Only a response body of exactly "1" grants access. Any other reply leaves hasAccess as
        // it was, and isChecking is cleared in every case.
        if (request.downloadHandler.text == "1")
        {
            hasAccess = true;
        }

        isChecking = false;
    }
}
