/*
 * Lets parts of the installer subscribe to numbered events and fire them without knowing each
 * other, through one process-wide instance; handlers run in the order they were added.
 */
using System;
using System.Collections.Generic;

namespace ZenveNo.Installation.Events
{
    public delegate bool InstallerEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Installer-wide events by id: handlers are added with AddEvent and called by RaiseEvent.
    /// </summary>
    public class EventManager
    {
        private static readonly EventManager manager = new EventManager();

        private readonly Dictionary<int, List<InstallerEventHandler>> _handlers = new Dictionary<int, List<InstallerEventHandler>>();

        public static EventManager GetManager()
        {
            return manager;
        }

        public void AddEvent(int eventId, InstallerEventHandler handler)
        {
            lock (_handlers)
            {
                if (!_handlers.ContainsKey(eventId))
                {
                    _handlers[eventId] = new List<InstallerEventHandler>();
                }
                _handlers[eventId].Add(handler);
            }
        }

        /// <summary>
        /// Calls every handler of the event; true when one of them handled it.
        /// </summary>
        public bool RaiseEvent(int eventId, object sender, EventArgs e)
        {
            List<InstallerEventHandler> handlers;
            lock (_handlers)
            {
                if (!_handlers.TryGetValue(eventId, out handlers))
                {
                    return false;
                }
                // Handlers run on a copy taken under the lock and are called outside it, so a
                // handler may add handlers without deadlock or a changed-collection error;
                // handlers added during a raise run from the next raise.
                handlers = new List<InstallerEventHandler>(handlers);
            }
            bool handled = false;
            foreach (var handler in handlers)
            {
                // The non-short-circuit |= means every handler runs even after one returns true;
                // an exception from a handler stops the rest and reaches the caller.
                handled |= handler(sender, e);
            }
            return handled;
        }
    }
}
