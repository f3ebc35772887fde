/*
 * Contract for a cellular connection: a settable Enabled switch, read-only connection, operator
 * and signal state, and a way to push in a new IP address.
 */
using System.Net;

using Ion.Framework;

namespace Ion.Services.Core.Cellular
{
    public interface ICellInfo : IApiComponent
    {
        void UpdateIpAddress(IPAddress newAddress);
        bool Enabled { get; set; }
        bool Connected { get; }
        bool ConnectedToInternet { get; }
        CellType Type { get; }
        string Operator { get; }
        SignalQuality SignalQuality { get; }
        int SignalLevel { get; }
    }
}
