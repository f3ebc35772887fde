namespace Ion.Services.Core
{
    /// <summary>
    /// Callback function to handler new data from the PortPort
    /// </summary>
    /// <param name="data">The data received.</param>
    /// <param name="dataLen">The amount of data received.</param>
    public delegate void SerialPortPhysicalOnNewDataCallback(byte[] data, uint dataLen);

    /// <summary>
    /// Physical serial port interface
    /// </summary>
    public interface ISerialPortPhysical
    {
        /// <summary>
        /// Starts the port.
        /// </summary>
        bool Start();
        /// <summary>
        /// Stops the port.
        /// </summary>
        void Stop();
        /// <summary>
        /// Sends data to the port.
        /// </summary>
        /// <param name="data">The data to send.</param>
        /// <param name="dataLen">The amount of data to send.</param>
        void SendData(byte[] data, uint dataLen);
        /// <summary>
        /// Raised when new data arrives from the port.
        /// </summary>
        event SerialPortPhysicalOnNewDataCallback NewSerialPortData;
        /// <summary>
        /// Logging on or off
        /// </summary>
        bool LogActive { get; set; }
        /// <summary>
        /// Port name
        /// </summary>
        string PortName { get; set; }
        /// <summary>
        /// Mode
        /// </summary>
        string Mode { get; set; }
        /// <summary>
        /// Baud rate
        /// </summary>
        int BaudRate { get; set; }
        /// <summary>
        /// Data bits
        /// </summary>
        int DataBits { get; set; }
        /// <summary>
        /// Stop bits
        /// </summary>
        string StopBits { get; set; }
        /// <summary>
        /// Parity
        /// </summary>
        string Parity { get; set; }
        /// <summary>
        /// Handshake
        /// </summary>
        string Handshake { get; set; }
        /// <summary>
        /// Read timeout
        /// </summary>
        int ReadTimeout { get; set; }
        /// <summary>
        /// Write timeout
        /// </summary>
        int WriteTimeout { get; set; }
    }
}
