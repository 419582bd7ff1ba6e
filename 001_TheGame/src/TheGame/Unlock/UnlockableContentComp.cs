/*
 * Pairs a requested state (unlock) with an applied state (unlocked). ContentSystem acts when the
 * two differ, showing contentEntity and hiding wall. New sets only the request.
 */
using System;
using Pelnelin.Ecs;
using UnityEngine;

namespace TheGame.Unlock
{
    [Serializable]
    [UnityComponent]
    public struct UnlockableContentComp : IComponent
    {
        public bool unlock;
        public bool unlocked;
        public Entity contentEntity;
        public GameObject wall;

        public static UnlockableContentComp New(bool unlock)
        {
            return new UnlockableContentComp()
            {
                unlock = unlock
            };
        }
    }
}
