/*
 * Outgoing CAN message that carries the id of its transmit queue.
 */
namespace Ion.Services.Ports.Common
{
    public interface ICanBusTxMessage : ICanBusMessage
    {
        int QueueId { get; set; }
    }
}
