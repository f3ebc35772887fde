/*
 * Contract that takes a batch of PTZ driver messages in one call.
 */
using System.Collections.Generic;

namespace Ion.Services.Ports
{
    public interface IIPtzControlDriverVirtualMessageProcessor
    {
        void VirtualMessageProcessing(List<IPtzControlDriverMessage> newMessages);
    }
}
