using Ion.Common.Protocol;
using Ion.OnVif.Client;
using Ion.Services.Ports;

namespace Ion.OnVif.Protocol
{
    /// <summary>Interface to OnVifInputPin</summary>
    public interface IOnVifInputPin
    {
        /// <summary>
        /// Initialize the input pin using the specified digital input
        /// </summary>
        /// <param name="di">Digital input of the device</param>
        void Initialize(DigitalInput di);

        /// <summary>Gets the token of this input pin</summary>
        string Token { get; }
    }
}
