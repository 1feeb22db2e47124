/*
 * Loads the baker list from a text asset in Awake and exposes it, with an ID lookup that returns
 * the first match or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class BakerManager : MonoBehaviour
{
    // PUBLIC MEMBERS

    public TextAsset database;

    public static BakerManager Instance { get; private set; }
    public List<Baker> Bakers { get { return _database.Bakers; } }

    // PRIVATE MEMBERS

    private BakerDatabase _database;

    // METHODS

    void Awake()
    {
        Instance = this;
        _database = BakerDatabase.Load(database);
    }

    public Baker Get(int ID)
    {
        foreach (Baker b in _database.Bakers)
        {
            if (b.ID == ID) { return b; }
        }
        return null;
    }
}
