/*
 * Defines the saved unlock event and the command that carries it. UnlockedEvent round-trips
 * through Unity's JsonUtility: ToJson writes its public fields but not the Key property, and
 * TryFromJson reads those fields back.
 */
using Pelnelin.Ecs;

namespace TheGame.Scripts.Save
{
    [System.Serializable]
    public struct UnlockedEvent : IEvent
    {
        /// <summary>
        /// With tableId 3 and unlockerId 7, Key is "3_7".
        /// </summary>
        public int tableId;

        public int unlockerId;
        public int counter;

        public bool tableUnlockEvent;

        /// <summary>One unlock per table and unlocker.</summary>
        public string Key => tableId + "_" + unlockerId;

        public string ToJson() => UnityEngine.JsonUtility.ToJson(this);

        /// <summary>False, with the default event, when the text is not a saved event.</summary>
        public static bool TryFromJson(string json, out UnlockedEvent unlockedEvent)
        {
            // JsonUtility.FromJson throws on malformed text, and the catch turns that into a false
            // result with a default event.
            try
            {
                unlockedEvent = UnityEngine.JsonUtility.FromJson<UnlockedEvent>(json);
                return true;
            }
            catch (System.Exception)
            {
                unlockedEvent = default;
                return false;
            }
        }
    }
    
    public struct UnlockCommand
    {
        public Entity unlockerEntity;
        public int counter;

        public UnlockedEvent unlockedEvent;
    }
}
