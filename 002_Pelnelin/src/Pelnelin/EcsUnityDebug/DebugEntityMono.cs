/*
 * A MonoBehaviour that only carries an Entity in a public field.
 */
using UnityEngine;
using Pelnelin.Ecs;

namespace Pelnelin.EcsUnityDebug
{
    public class DebugEntityMono : MonoBehaviour
    {
        public Entity entity;
    }
}
