using System.Collections.Generic;

namespace BattleGroupModel
{
    /// <summary>
    /// Listeners of one model event, called in the order added.
    /// </summary>
    public class EventManager<T>
    {
        List<EventDelegate<T>> listeners = new List<EventDelegate<T>>();

        public EventManager()
        {
        }

        public void Add(EventDelegate<T> listener)
        {
            this.listeners.Add(listener);
        }

        public void Invoke(T item)
        {
            foreach (EventDelegate<T> listener in new List<EventDelegate<T>>(this.listeners))
            {
                listener(item);
            }
        }
    }
}
