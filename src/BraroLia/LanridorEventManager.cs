/*
 * A static table keeps one multicast Action per event. Adding combines delegates, so raising an
 * event calls each listener in the order it was added, and the table lasts across scene loads.
 */
using System;
using System.Collections.Generic;

namespace BraroLia
{
    public enum LanridorEvent
    {
        BUY,
        NO_MONEY,
        CLOUD_LOADED
    }

    /// <summary>
    /// Keeps the listeners of each event and calls them when the event is raised.
    /// </summary>
    public static class LanridorEventManager
    {
        private static readonly Dictionary<LanridorEvent, Action> listeners = new Dictionary<LanridorEvent, Action>();

        public static void AddEventListener(LanridorEvent eventType, Action listener)
        {
            listeners.TryGetValue(eventType, out Action current);
            listeners[eventType] = current + listener;
        }

        public static void RemoveEventListener(LanridorEvent eventType, Action listener)
        {
            listeners.TryGetValue(eventType, out Action current);
            // Removing a listener that is not present leaves the delegate unchanged. Removing the
            // last one leaves null, which TriggerEvent skips. A listener added twice is called
            // twice.
            listeners[eventType] = current - listener;
        }

        public static void TriggerEvent(LanridorEvent eventType)
        {
            listeners.TryGetValue(eventType, out Action current);
            current?.Invoke();
        }
    }
}
