using UnityEngine;

namespace TheGame.Unlock
{
    /// <summary>
    /// Declares no fields or Unity messages, so Unity never calls into it.
    /// </summary>
    public class MoneyRewardedPanelMono : MonoBehaviour
    {
    }
}
