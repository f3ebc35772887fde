/*
 * Holds name constants for port services: one for the providers group and one each for the serial
 * port, IO, input pin and Ptz managers.
 */
namespace Ion.Services.Ports
{
    public sealed class PortServiceIdentifiers
    {
        public const string PortServicesProviders       = "PortServicesProviders";
        public const string SerialPortManagerIdentifier = "SerialPortManager";
        public const string IOManagerIdentifier         = "IOManager";
        public const string InputPinManagerIdentifier   = "InputPinManager";
        public const string PtzManagerIdentifier        = "PtzManager";
    }
}
