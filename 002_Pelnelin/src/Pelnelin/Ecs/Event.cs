/*
 * Queues events per type and makes them readable one dispatch later. SendEvent adds to a waiting
 * list. DispatchEvents replaces each readable list with its waiting list. ListenEvent returns a
 * copy of the readable events, which last until the next dispatch or a ConsumeEvent.
 */
using System.Collections.Generic;
using System.Linq;

namespace Pelnelin.Ecs
{
    static class EventIdCounter
    {
        public static int Counter;
    }
    
    static class EventId<T> where T: IEvent
    {
        public static int id;

        static EventId()
        {
            // Each event type takes the next id the first time EventId<T> is used, so ids follow
            // first use and at most MaxNumberOfEvents types fit the arrays.
            id = EventIdCounter.Counter++;
        }
    }
    
    public class EventManager
    {
        public const int MaxNumberOfEvents = 64;
        
        readonly List<IEvent>[] waitingEvents;
        readonly List<IEvent>[] events;

        public EventManager()
        {
            waitingEvents = new List<IEvent>[MaxNumberOfEvents];
            events = new List<IEvent>[MaxNumberOfEvents];
            for (int i = 0; i < MaxNumberOfEvents; i++)
            {
                waitingEvents[i] = new List<IEvent>();
                events[i] = new List<IEvent>();
            }
        }

        /// <summary>The event waits until the next DispatchEvents, then it can be listened to until the one after.</summary>
        public void SendEvent<T>(T e) where T: IEvent
        {
            waitingEvents[EventId<T>.id].Add(e);
        }

        public IEnumerable<T> ListenEvent<T>() where T: IEvent
        {
            // ToArray copies, so later dispatches or consumes do not change the returned events.
            return events[EventId<T>.id].Cast<T>().ToArray();
        }

        /// <summary>Listeners after this one no longer see the dispatched events of T.</summary>
        public void ConsumeEvent<T>() where T: IEvent
        {
            events[EventId<T>.id].Clear();
        }
        
        public void DispatchEvents()
        {
            for (int i = 0; i < MaxNumberOfEvents; i++)
            {
                events[i].Clear();
                events[i].AddRange(waitingEvents[i]);
                waitingEvents[i].Clear();
            }
        }
    }
}
