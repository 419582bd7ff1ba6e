using ZenreLin;
using Pelnelin.Ecs;

namespace Pelnelin.SelsaNex.Systems
{
    /// <summary>
    /// Has no overrides, so adding it to the world does nothing.
    /// </summary>
    public class SimpleMeshRenderingSystem : Pelnelin.Ecs.System
    {
    }
}
