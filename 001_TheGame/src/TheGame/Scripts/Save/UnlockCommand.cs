using Pelnelin.Ecs;

namespace TheGame.Scripts.Save
{
    /// <summary>
    /// Serializable so the event's fields can be stored and sent.
    /// </summary>
    [System.Serializable]
    public struct UnlockedEvent : IEvent
    {
        public int tableId;

        public int unlockerId;
        public int counter;

        /// <summary>
        /// Marks whether this unlock is for a table.
        /// </summary>
        public bool tableUnlockEvent;
    }
    
    /// <summary>
    /// Carries the unlocker, counter and resulting event.
    /// </summary>
    public struct UnlockCommand
    {
        public Entity unlockerEntity;
        public int counter;

        public UnlockedEvent unlockedEvent;
    }
}
