/*
 * Abstract base that stores the supplied event manager and registers each new instance with it
 * while constructing; subclasses supply the subscriber list and the archive-storage handler.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ion.Framework;

namespace Ion.Services.Core.Common.AssetGenerator
{
    public abstract class BaseSpanAssetsGenerator : IEventSubscribers, ISpanAssetsGenerator
    {
        public abstract IEnumerator<EventSubscriberAttribute> GetEventSubscribers();

        public abstract Task<bool> OnArchiveStorageInitialized();

        protected IEventManager EventManagerInst { get; private set; }

        protected BaseSpanAssetsGenerator(IEventManager eventManager)
        {
            EventManagerInst = eventManager;
            // This runs before any derived constructor body, so fields that a subclass sets there
            // are still unassigned when Register receives this.
            EventManagerInst.Register(this);
        }
    }
}
