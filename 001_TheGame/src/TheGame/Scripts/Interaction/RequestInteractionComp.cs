/*
 * Tracks an interaction request through four states and an inArea flag. A new request starts at
 * NotProcessed, because that is the enum's default value.
 */
using Pelnelin.Ecs;

namespace TheGame.Scripts.Interaction
{
    public struct RequestInteractionComp : IComponent
    {
        public enum State
        {
            NotProcessed,
            Rejected,
            StartedRequesterLocked,
            Done
        }

        public State state;
        public bool inArea;
    }
}
