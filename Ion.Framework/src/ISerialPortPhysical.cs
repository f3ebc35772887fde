namespace Ion.Framework
{
	/// <summary>
	/// Physical serial port.
	/// </summary>
	public interface ISerialPortPhysical {
		/// <summary>
		/// Start this serial port instance.
		/// </summary>
		bool Start();

		/// <summary>
		/// Stop this serial port instance.
		/// </summary>
		void Stop();

		/// <summary>
		/// Gets the state.
		/// </summary>
		/// <value>The state.</value>
		SerialPortState State { get; }

		/// <summary>
		/// Sends the data.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="dataLen">Data length.</param>
		void SendData (byte[] data, uint dataLen);

		/// <summary>
		/// Gets a value indicating whether this instance is log active.
		/// </summary>
		/// <value><c>true</c> if this instance is log active; otherwise, <c>false</c>.</value>
		bool LogActive { get; set; }

		/// <summary>
		/// Occurs when new serial port data.
		/// </summary>
		event SerialPortPhysicalOnNewDataCallback NewSerialPortData;

		/// <summary>
		/// Gets the name of the port.
		/// </summary>
		/// <value>The name of the port.</value>
		string PortName { get; set; }

		/// <summary>
		/// Gets the mode.
		/// </summary>
		/// <value>The mode.</value>
		string Mode { get; set; }

		/// <summary>
		/// Gets the baud rate.
		/// </summary>
		/// <value>The baud rate.</value>
		int BaudRate { get; set; }

		/// <summary>
		/// Gets the data bits.
		/// </summary>
		/// <value>The data bits.</value>
		int DataBits { get; set; }

		/// <summary>
		/// Gets the stop bits.
		/// </summary>
		/// <value>The stop bits.</value>
		string StopBits { get; set; }

		/// <summary>
		/// Gets the parity.
		/// </summary>
		/// <value>The parity.</value>
		string Parity { get; set; }

		/// <summary>
		/// Gets the handshake.
		/// </summary>
		/// <value>The handshake.</value>
		string Handshake { get; set; }

		/// <summary>
		/// Gets the read timeout.
		/// </summary>
		/// <value>The read timeout.</value>
		int ReadTimeout { get; set; }

		/// <summary>
		/// Gets the write timeout.
		/// </summary>
		/// <value>The write timeout.</value>
		int WriteTimeout { get; set; }
	}
}
