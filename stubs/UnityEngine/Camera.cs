// Stands in for Unity's engine runtime: Camera, whose screen and world coordinates are the same.
namespace UnityEngine
{
  public class Camera : Behaviour
  {
    /// <summary>The first enabled camera in the live scene.</summary>
    public static Camera main => (Camera)Engine.comps.Find(c => c is Camera && c.on);

    public Vector3 ScreenToWorldPoint(Vector3 position) => position;
  }
}
