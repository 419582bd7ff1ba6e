using Pelnelin.SelsaNex.Components;
using Pelnelin.Ecs;
using BelmeLia;
using BelmeLia.Collectibles;
using BelmeLia.Player;
using ZenreLin.Utils;
using UnityEngine;

namespace TheGame.Scripts.Message
{
    public class MessageSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<MessageComp, TransformComp> messageFilter;
        private ZenreLin.Utils.Timer timer;

        public override void Update()
        {
            var destroyMessages = false;

            // Any OpenedComp in the world clears every message in the same frame.
            if (World.HasAnyComponents<OpenedComp>())
            {
                destroyMessages = true;
            }
            
            messageFilter.ForEach((Entity entity, ref MessageComp messageComp, ref TransformComp transformComp) => {
                if (destroyMessages)
                {
                    World.DestroyObject(transformComp.transform.gameObject);
                    World.DestroyEntity(entity);
                    return;
                }

                messageComp.remainingTime -= Time.deltaTime;
                // Followed every frame so the message stays 0.15 units above the target's head.
                transformComp.transform.position = messageComp.target.position + PlayerController.LocalHeadPosition + new Vector3(0, 0.15f, 0);

                // A message whose time ends this frame still gets positioned once before removal.
                if (messageComp.remainingTime <= 0)
                {
                    World.DestroyObject(transformComp.transform.gameObject);
                    World.DestroyEntity(entity);
                }
            });
        }
    }
}
