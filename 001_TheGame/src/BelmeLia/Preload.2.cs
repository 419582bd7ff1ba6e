using UnityEngine;

namespace BelmeLia
{
    public class Preload : MonoBehaviour
    {
    }
}
