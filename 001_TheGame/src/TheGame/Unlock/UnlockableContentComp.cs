using Pelnelin.Ecs;

namespace TheGame.Unlock
{
    /// <summary>
    /// unlock is the requested state and unlocked the applied one; ContentSystem plays an effect
    /// whenever they differ.
    /// </summary>
    [UnityComponent]
    public struct UnlockableContentComp : IComponent
    {
        public bool unlock;
        public bool unlocked;

        public static UnlockableContentComp New(bool unlock)
        {
            return new UnlockableContentComp()
            {
                unlock = unlock
            };
        }
    }
}
