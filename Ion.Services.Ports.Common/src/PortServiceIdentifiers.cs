/*
 * String constants that name the port services and their provider. Each value matches its field
 * name without the Identifier suffix; for example, CanBusManagerIdentifier is "CanBusManager".
 * They are const, so the compiler copies each value into every assembly that uses it, and a
 * changed value reaches those assemblies only after they are recompiled.
 */
namespace Ion.Services.Ports.Common
{
    public sealed class PortServiceIdentifiers
    {
        public const string PortServicesProviders = "PortServicesProviders";
        public const string SerialPortManagerIdentifier = "SerialPortManager";
        public const string IOManagerIdentifier = "IOManager";
        public const string PwmManagerIdentifier = "PwmManager";
        public const string InputPinManagerIdentifier = "InputPinManager";
        public const string PtzManagerIdentifier = "PtzManager";
        public const string InterpreterManagerIdentifier = "InterpreterManager";
        public const string PayloadManagerIdentifier = "PayloadManager";
        public const string CanBusManagerIdentifier = "CanBusManager";
        public const string I2cBusManagerIdentifier = "I2cBusManager";
        public const string PtzKeyboardManagerIdentifier = "PtzKeyboardManager";
    }
}
