using UnityEngine;

namespace TheGame.Jiggle
{
    public class SpringWithSingleBody : MonoBehaviour
    {
        public Vector3 body1Velocity;
        public float distance;
        public float spring;
        public float damping;
        public Transform body1Transform;
        public Transform targetTransform;

        void Update()
        {
            var force = SpringForce(body1Transform.position, body1Velocity, targetTransform.position, distance, spring,
                damping);

            // Semi-implicit Euler: velocity is updated first, and the new velocity then moves the
            // body. Assumes unit mass.
            body1Velocity += force * Time.deltaTime;
            body1Transform.position += body1Velocity * Time.deltaTime;
        }

        /// <summary>
        /// Spring term is zero when the body sits exactly targetDistance from the target; farther
        /// out it pulls toward the target, nearer in it pushes away. If the two points coincide,
        /// diff.normalized is zero, so only damping acts.
        /// </summary>
        public static Vector3 SpringForce(Vector3 p1, Vector3 v1, Vector3 targetPos, float targetDistance, float spring,
            float damping)
        {
            var diff = targetPos - p1;
            var distance = diff.magnitude;
            var distCounter = distance - targetDistance;
            var acceleration = distCounter * spring * diff.normalized;
            acceleration -= damping * v1;
            return acceleration;
        }

        /// <summary>
        /// Pulls straight toward targetPos, in proportion to the offset. For example, an offset of
        /// (2,0,0) with spring 3 gives (6,0,0) before damping.
        /// </summary>
        public static Vector3 SpringForceWithoutDistance(Vector3 p1, Vector3 v1, Vector3 targetPos, float spring,
            float damping)
        {
            var diff = targetPos - p1;
            var acceleration = diff * spring;
            acceleration -= damping * v1;
            return acceleration;
        }
    }
}
