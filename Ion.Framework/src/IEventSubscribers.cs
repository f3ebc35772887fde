/*
 * Yields event subscriber attributes through an enumerator.
 */
using System.Collections.Generic;

namespace Ion.Framework
{
    public interface IEventSubscribers
    {
        IEnumerator<EventSubscriberAttribute> GetEventSubscribers();
    }
}
