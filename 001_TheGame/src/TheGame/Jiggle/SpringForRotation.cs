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

        private Vector3 tilt;
        private Vector3 tiltVelocity;

        private void Start()
        {
            inputPosOld = transform.position;
        }

        /// <summary>
        /// The object's own movement is the input: it kicks the body's tilt along the way it moves
        /// (by inputSensitivity and rotationSpeed), and the damped spring stands the body up again.
        /// </summary>
        private void Update()
        {
            var dt = Time.deltaTime;
            var input = (transform.position - inputPosOld) * inputSensitivity;
            inputPosOld = transform.position;
            tiltVelocity += input * rotationSpeed;
            tiltVelocity += (-tilt * spring - tiltVelocity * damping) * dt;
            tilt += tiltVelocity * dt;
            body.localRotation = Quaternion.Euler(tilt.z, 0f, -tilt.x);
        }

    }
}
