/*
 * Serialized spawn step: its tween is a callback that instantiates a prefab as a child of the
 * entity's transform and converts it into the entity's world.
 */
using System;
using UnityEngine;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;

namespace Pelnelin.Tween {
    [Serializable]
    public class SpawnLocalTD : TweenData {
        public GameObject entityPrefab;

        public Vector3 localPos;

        public Vector3 localRotation;

        public override ITween GetTween(Vector3 currentPos, Vector3 currentScale, Quaternion currentRot)
        {
            return new CallBackTween(Spawn);
        }

        private void Spawn(Entity entity)
        {
            Transform parent = entity.GetComponent<TransformComp>().transform;
            // TransformPoint applies the parent's position, rotation and scale, so localPos is
            // expressed in the parent's space.
            Vector3 worldLocalPos = parent.TransformPoint(localPos);
            Quaternion worldLocalRot = parent.rotation*Quaternion.Euler(localRotation);
            World world = entity.world;
            GameObject go = GameObject.Instantiate(entityPrefab, worldLocalPos,worldLocalRot,parent);
            // The prefab needs a GameObjectEntity component.
            go.GetComponent<GameObjectEntity>().Convert(world);
        }
    }
}
