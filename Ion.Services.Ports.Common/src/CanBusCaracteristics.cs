/*
 * Describes a CAN bus by its transmit queue depths and the settings of each receive queue.
 */
using System.Collections.Generic;

namespace Ion.Services.Ports.Common
{
    public class CanBusCaracteristics
    {
        public List<int> TxQueueDepth { get; set; }
        public List<CanBusRxCaracteristics> RxQueues { get; set; }
    }
}
