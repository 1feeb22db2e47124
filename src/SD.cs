using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Save data: a JSON file of key/value pairs per user ("user-" + name) and one for settings, in
/// Application.persistentDataPath. Each value is stored as its JSON text, so a list saved with Save
/// or with SaveList is stored alike. Every save rewrites the file and every load reads it.
/// </summary>
public static class SD
{
  public static void Save<T>(string key, T value, string user)
  {
    Write("user-" + user, key, value);
  }

  public static T Load<T>(string key, string user, T def = default)
  {
    return Read("user-" + user, key, def);
  }

  public static void SaveList<T>(string key, List<T> value, string user)
  {
    Write("user-" + user, key, value);
  }

  public static List<T> LoadList<T>(string key, string user, List<T> def)
  {
    return Read("user-" + user, key, def);
  }

  public static bool Exists(string key, string user)
  {
    return Values("user-" + user).ContainsKey(key);
  }

  public static void SaveSetting<T>(string key, T value)
  {
    Write("settings", key, value);
  }

  public static T LoadSetting<T>(string key, T def)
  {
    return Read("settings", key, def);
  }

  private static string PathOf(string file)
  {
    return Path.Combine(Application.persistentDataPath, file + ".json");
  }

  private static Dictionary<string, string> Values(string file)
  {
    string path = PathOf(file);
    return File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
  }

  private static T Read<T>(string file, string key, T def)
  {
    string value;
    return Values(file).TryGetValue(key, out value) ? JsonSerializer.Deserialize<T>(value) : def;
  }

  private static void Write<T>(string file, string key, T value)
  {
    Dictionary<string, string> values = Values(file);
    values[key] = JsonSerializer.Serialize(value);
    Directory.CreateDirectory(Application.persistentDataPath);
    File.WriteAllText(PathOf(file), JsonSerializer.Serialize(values));
  }
}
