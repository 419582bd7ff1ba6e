using UnityEngine;

namespace TheGame.Jiggle
{
    public class SpringForRotation : MonoBehaviour
    {
        public Transform body;
        public float rotationSpeed;

        public float spring;
        public float damping;
        /// <summary>
        /// Private, so Unity does not show or store it, unlike the public tuning fields.
        /// </summary>
        private Vector3 inputPosOld;
        public float inputSensitivity;

    }
}
