// Stands in for UnityEngine.WWWForm and UnityEngine.Networking: no connection is opened; the early-access
// server's stand-in refuses every request with "0".
using System;

namespace UnityEngine
{
  public class WWWForm
  {
    // The stand-in server does not read the form.
    public void AddField(string fieldName, string value) { }

    public void AddField(string fieldName, int i) { }
  }
}

namespace UnityEngine.Networking
{
  public class UnityWebRequest : IDisposable
  {
    public DownloadHandler downloadHandler { get; } = new DownloadHandler();

    public static UnityWebRequest Post(string uri, WWWForm formData)
    {
      return new UnityWebRequest();
    }

    /// <summary>
    /// Answers at once with the refusal "0".
    /// </summary>
    public UnityWebRequestAsyncOperation SendWebRequest()
    {
      downloadHandler.text = "0";
      return new UnityWebRequestAsyncOperation();
    }

    public void Dispose() { }
  }

  public class DownloadHandler
  {
    public string text { get; internal set; } = "";
  }

  /// <summary>
  /// Only yielded by a coroutine, which goes on the next frame.
  /// </summary>
  public class UnityWebRequestAsyncOperation : YieldInstruction { }
}
