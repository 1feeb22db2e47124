using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace Data
{
  /// <summary>
  /// Reads a data file (XML, src/Data/) into T; the databases share it.
  /// </summary>
  public static class DataFile
  {
    public static T Load<T>(TextAsset file)
    {
      return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(file.text));
    }
  }
}
