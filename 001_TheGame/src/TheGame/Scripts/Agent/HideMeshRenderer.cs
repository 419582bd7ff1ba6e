/*
 * Turns off the assigned MeshRenderer when the object wakes, hiding its mesh.
 */
using UnityEngine;

namespace TheGame.Scripts.Agent
{
    public class HideMeshRenderer : MonoBehaviour
    {
        public MeshRenderer meshRenderer;
    
        private void Awake()
        {
            meshRenderer.enabled = false;
        }
    }
}
