// Stands in for namespaces that src/ imports but takes nothing from: UnityEngine.UI, UnityEngine.Events,
// tk2dRuntime.TileMap, Rewired and Rewired.ControllerExtensions. A namespace exists only with a type in it.
namespace UnityEngine.UI
{
  internal class Placeholder { }
}

namespace UnityEngine.Events
{
  internal class Placeholder { }
}

namespace tk2dRuntime.TileMap
{
  internal class Placeholder { }
}

namespace Rewired
{
  internal class Placeholder { }
}

namespace Rewired.ControllerExtensions
{
  internal class Placeholder { }
}
