using TMPro;

namespace BelmeLia.UI
{
    public class PauseUISystem : Pelnelin.Ecs.System
    {
    }
}
