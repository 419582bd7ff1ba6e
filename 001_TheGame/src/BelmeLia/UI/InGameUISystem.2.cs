using TMPro;

namespace BelmeLia.UI
{
    public class InGameUISystem : Pelnelin.Ecs.System
    {
    }
}
