/*
 * Gives the depth of one CAN receive queue and how many filters it holds.
 */
namespace Ion.Services.Ports.Common
{
    public class CanBusRxCaracteristics
    {
        public int QueueDepth { get; set; }
        public int FilterCount { get; set; }
    }
}
