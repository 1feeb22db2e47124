// Stands in for ProCamera2D's ProCamera2DShake: a shake is only logged; there is no camera work.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
  public class ProCamera2DShake : MonoBehaviour
  {
    public static ProCamera2DShake Instance { get; private set; }

    private void Awake()
    {
      Instance = this;
    }

    public void Shake(int presetIndex)
    {
      Debug.Log("Camera shake " + presetIndex);
    }
  }
}
