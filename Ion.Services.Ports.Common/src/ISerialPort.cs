/*
 * Contract for one serial port that moves bytes three ways: SendData, SendDataFromNet and
 * SendDataToNet each pair with an event of the same callback shape. A port also holds
 * point-to-point connections keyed by an instance number, client sessions, a single interpreter
 * slot and an optional network filter. It exposes its ids, mode and logging switch.
 */
using Ion.Framework;

namespace Ion.Services.Ports.Common
{
    //
    // This interface must be implemented by a legacy serial port class
    // It will be used to pass data between legacy serial port and all interested services
    //
    namespace Serial
    {
        /// <summary>
        /// The length travels beside the array, as with CommandBuffer's ValidSize, so it need not
        /// equal data.Length.
        /// </summary>
        public delegate void OnNewDataCallback(byte[] data, uint dataLen);
    }

    public interface ISerialPort : IDatabase
    {
        bool LogActive { get; set; }

        void SendData(byte[] data, uint dataLen);
        void SendDataFromNet(byte[] data, uint dataLen);
        void SendDataToNet(byte[] data, uint dataLen);

        bool ResetPhysicalPort();

        void AddP2PConnection(int instance, Framework.Point_to_Point.IP2PSerialConnection conn);
        void RemoveP2PConnection(int instance);
        Framework.Point_to_Point.IP2PSerialConnection GetP2PConnection(int instance);

        void AddP2PSession(ISerialPortSession clientSession);
        void RemoveP2PSession(ISerialPortSession clientSession);

        void Close();

        void AddInterpreter(ISerialPortInterpreter conn);
        void RemoveInterpreter();
        ISerialPortInterpreter GetInterpreter();

        bool ManagedBySerialPortManager { get; }
        int UniqueId { get; }
        int BoardId { get; }
        int InternalId { get; }
        string SerialId { get; }
        bool P2PEnable { get; }
        string Mode { get; }

        event Serial.OnNewDataCallback NewSerialPortData;
        event Serial.OnNewDataCallback NewSerialPortFromNetData;
        event Serial.OnNewDataCallback NewSerialPortToNetData;

        ISerialNetFilter SerialNetFilter { get; set; }
    }
}
