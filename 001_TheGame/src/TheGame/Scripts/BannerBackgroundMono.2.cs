using UnityEngine;

namespace TheGame.Scripts
{
    /// <summary>
    /// Declares no fields or Unity messages, so Unity never calls into it.
    /// </summary>
    public class BannerBackgroundMono : MonoBehaviour
    {
    }
}
