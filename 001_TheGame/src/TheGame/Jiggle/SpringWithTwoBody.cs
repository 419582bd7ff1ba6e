using UnityEngine;

namespace TheGame.Jiggle
{
    public class SpringWithTwoBody : MonoBehaviour
    {
        public Vector3 body1Velocity;
        public Vector3 body2Velocity;
        public float distance;
        public float spring;
        public float damping;
        public Transform body1Transform;
        public Transform body2Transform;

        void Update()
        {
            var force = SpringForce(body1Transform.position, body1Velocity, body2Transform.position, body2Velocity,
                distance, spring, damping);

            // Equal and opposite changes, so the pair's total momentum is kept when both have unit
            // mass.
            body1Velocity += force * Time.deltaTime;
            body2Velocity -= force * Time.deltaTime;
            body1Transform.position += body1Velocity * Time.deltaTime;
            body2Transform.position += body2Velocity * Time.deltaTime;
        }

        public static Vector3 SpringForce(
            Vector3 p1, Vector3 v1, Vector3 p2, Vector3 v2,
            float targetDistance,
            float spring, float damping)
        {
            var diff = p2 - p1;
            var distance = diff.magnitude;
            // Beyond targetDistance body1 is pulled toward body2, nearer in it is pushed away.
            var distCounter = distance - targetDistance;
            // Damping acts on relative velocity only, so moving both bodies together is never
            // damped: it draws body1's velocity toward body2's.
            var vdiff = v2 - v1;

            var acceleration = distCounter * spring * diff.normalized;
            acceleration += damping * vdiff;
            return acceleration;
        }
    }
}
