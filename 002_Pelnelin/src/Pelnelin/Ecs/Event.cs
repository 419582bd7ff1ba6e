using System.Collections.Generic;

namespace Pelnelin.Ecs
{
    static class EventIdCounter
    {
        public static int Counter;
    }
    
    static class EventId<T> where T: IEvent
    {
        /// <summary>
        /// Set once per closed T by the static constructor, so each event type keeps one id.
        /// </summary>
        public static int id;

        static EventId()
        {
            // Ids start at 0 and follow the order in which event types are first used.
            id = EventIdCounter.Counter++;
        }
    }
    
    public class EventManager
    {
        public const int MaxNumberOfEvents = 64;
        
        readonly List<IEvent>[] waitingEvents;
        readonly List<IEvent>[] events;

        public void SendEvent<T>(T e) where T: IEvent
        {
        }

        public IEnumerable<T> ListenEvent<T>() where T: IEvent
        {
            return null;
        }

        public void ConsumeEvent<T>() where T: IEvent
        {
        }
        
        public void DispatchEvents()
        {
        }
    }
}
