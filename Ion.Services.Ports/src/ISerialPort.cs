/*
 * Declares a serial port's contract: sending bytes, resetting the physical port, keeping
 * point-to-point connections and client sessions, raising an event when new data arrives, and
 * exposing its identifiers.
 */
using Ion.Framework.Point_to_Point;
using Ion.Services.Ports.Serial;

namespace Ion.Services.Ports
{
    public interface ISerialPort
    {
        void SendData(byte[] data, uint dataLen);
        bool ResetPhysicalPort();

        /// <summary>
        /// Connections are keyed by an int instance, the same key that GetP2PConnection and
        /// RemoveP2PConnection take.
        /// </summary>
        void AddP2PConnection(int instance, P2PSerialConnection conn);

        void RemoveP2PConnection(int instance);

        P2PSerialConnection GetP2PConnection(int instance);

        void AddP2PSession(SerialPortSession clientSession);

        void RemoveP2PSession(SerialPortSession clientSession);

        void Close();

        event SerialPortManager.OnNewDataCallback NewSerialPortData;

        bool ManagedBySerialPortManager { get; }
        int BoardId { get; }
        int InternalId { get; }
        string SerialId { get; }
        bool P2PEnable { get; }

    }
}
