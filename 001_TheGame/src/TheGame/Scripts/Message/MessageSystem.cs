/*
 * Shows short messages that follow a target above its head and removes them when their timer
 * finishes. Any OpenedComp in the world clears every message that frame.
 */
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;
using Pelnelin.Ecs;
using BelmeLia;
using BelmeLia.Player;
using UnityEngine;

namespace TheGame.Scripts.Message
{
    public class MessageSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<MessageComp, TransformComp> messageFilter;

        /// <summary>A message (one of PrefabReferences' message prefabs) floats up over the target for its duration.</summary>
        public static void Show(GameObject messagePrefab, Transform target)
        {
            // A null prefab shows nothing; the prefab's GameObjectEntity must already hold a
            // MessageComp for the target to be set.
            if (messagePrefab == null)
                return;
            var message = Object.Instantiate(messagePrefab, target.position + PlayerController.LocalHeadPosition, Quaternion.identity);
            message.GetComponent<GameObjectEntity>().Entity.GetComponent<MessageComp>().target = target;
        }

        public override void Update()
        {
            var destroyMessages = false;

            if (World.HasAnyComponents<OpenedComp>())
            {
                destroyMessages = true;
            }
            
            // Both the object and the entity are destroyed, here and on timeout.
            messageFilter.ForEach((Entity entity, ref MessageComp messageComp, ref TransformComp transformComp) => {
                if (destroyMessages)
                {
                    World.DestroyObject(transformComp.transform.gameObject);
                    World.DestroyEntity(entity);
                    return;
                }

                // Without a target the message stays where it was placed but still times out; with
                // one it sits 0.15 units above the head offset.
                if (messageComp.target != null)
                    transformComp.transform.position = messageComp.target.position + PlayerController.LocalHeadPosition + new Vector3(0, 0.15f, 0);

                if (messageComp.timer.Finished)
                {
                    World.DestroyObject(transformComp.transform.gameObject);
                    World.DestroyEntity(entity);
                }
            });
        }
    }
}
