/*
 * Received CAN message, tagged with a receive queue id and a filter id.
 */
namespace Ion.Services.Ports.Common
{
    public interface ICanBusRxMessage : ICanBusMessage 
    {
        int QueueId { get; set; }
        int FilterId { get; set; }
    }
}
