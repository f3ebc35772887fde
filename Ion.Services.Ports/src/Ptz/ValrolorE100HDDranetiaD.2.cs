using Ion.Services.Ports;
using Ion.Services.Ports.Common;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Services;
using Ion.Protocols;

using System.IO.Ports;
#pragma warning disable CS1591
#pragma warning disable CS0649

namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// Overrides the DranetiaD home and absolute-position commands to return null, so this model sends
    /// nothing for them.
    /// </summary>
    public class ValrolorE100HDDranetiaD : DranetiaD
    {
        public override IPtzCommandBuffer MoveToHomePosition()
        {
            return default(IPtzCommandBuffer);
        }
        public override IPtzCommandBuffer SetHomePosition()
        {
            return default(IPtzCommandBuffer);
        }
        public override PtzCommandBufferList GotoPosition(Dictionary<PtzPositionElement, int> Values)
        {
            return default(PtzCommandBufferList);
        }
    }
}
