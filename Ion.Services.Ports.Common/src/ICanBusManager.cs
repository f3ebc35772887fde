/*
 * Service that finds a CAN bus by source name or unique id, or lists all buses.
 */
using Ion.Framework;

namespace Ion.Services.Ports.Common
{
    public interface ICanBusManager : IService
    {
        ICanBus GetCanBus(string source);
        ICanBus GetCanBus(int UniqueId);
        System.Collections.Generic.IList<ICanBus> ListCanBusses();
    }
}
