using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Ion.Framework;
using Ion.Framework.Connectors;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Service;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Data;

namespace Ion.Services.Ports.Serial
{
	[Description("This is the Serial Port Manager IonService")]
	[DisplayName("SerialPortManager")]
	[ServiceIdentifier("SerialPortManager")]
	[ServiceVersion("1.0")]
	[HealthCheck("SerialPortManager", "Serial Port Manager", "internalservice", HealthCheckState.healthy)]
	public class SerialPortManager : BaseMultipleInstanceService<ISerialPort>, ISerialPortManager
	{
		/// <summary>
		/// Nested and private, so reset bookkeeping for serial ports cannot be reached outside this
		/// manager.
		/// </summary>
		private class SerialPortResetInfo
		{

		}
		#region Serial Public Methods

		/// <summary>
		/// Retrieves a serial port from the serial port collection given its id.
		/// </summary>
		/// <param name="source">The id of the serial port to retrieve</param>
		/// <returns>An instance of a serial port that represents the desired serial port.</returns>
		public ISerialPort GetSerialPort(string source)
		{
return null;
		}

		/// <summary>
		/// Retrieves a serial port from the serial port collection given its unique internal identifier.
		/// </summary>
		/// <param name="UniqueId">The Id of the serial port to retrieve</param>
		/// <returns>An instance of a serial port that represents the desired serial port.</returns>
		public ISerialPort GetSerialPort(int UniqueId)
		{
return null;
		}

		public IList<ISerialPort> ListSerialPorts()
		{
return null;
		}


		/// <summary>
		/// Builds the physical ports for one board. The list it returns is what CreateSerialP2P and
		/// CreateSerialInterpreter take, so physical creation has to come first.
		/// </summary>
		private List<SerialPort> CreatePhysicalSerialPort(BoardInfoBoard BoardId)
		{
return null;
		}


		/// <summary>
		/// P2P connections link out ports to an in port, so they can only be resolved once every
		/// new port on the board exists.
		/// </summary>
		private void CreateSerialP2P(List<SerialPort> NewPorts)
		{

		}

		private void CreateSerialInterpreter(List<SerialPort> NewPorts)
		{

		}

		private bool CreateSerialPort(BoardInfoBoard BoardId)
		{
return true;
		}

		private void DeleteSerialPort(BoardInfoBoard BoardId)
		{

		}

		/// <summary>
		/// Creates a serial port interpreter for the provided serial port.
		/// </summary>
		/// <param name="serialPort">The serial port to create the interpreter for.</param>
		private bool CreateInterpreter(ISerialPort serialPort)
		{
return true;
		}

		/// <summary>
		/// Deletes the serial port interpreter saved by the provided serial port.
		/// </summary>
		/// <param name="serialPort">The serial port which is responsible to remove the interpreter.</param>
		private void DeleteInterpreter(ISerialPort serialPort)
		{

		}

		/// <summary>
		/// Sets up point to point serial ports connections for the provided serial port.
		/// If there are any other serial ports in the same board the these are also 
		/// setup.
        /// A point to point serial port connection is a declarative connection that defines what
        /// serial port out port/s are connected to a serial port in port.
		/// When new serial ports are created, it must check for a valid p2p connection for the new
        /// serialports against the already existing serialports and the already existing p2p connection..
        /// Will update the source/destination of p2p connections that belongs to the newly created serial port.
		/// </summary>
		/// <param name="serialPort">The serial port to create the point to point connection if any.</param>
		private bool CreateP2PSerialPortConnections(ISerialPort serialPort)
		{
return true;
		}

		/// <summary>
		/// Deletes all the point to point serial port connections associated with the provided serial port (if any exists)
		/// </summary>
		/// <param name="serialPort">The serial port that holds the point to point connections to remove</param>
		private void DeleteP2PSerialPortConnections(ISerialPort serialPort)
		{

		}
		
		/// <summary>
		///     Whenever new serial ports are created, a check for a valid p2p connection mathcing the new
		///     newly created serialports,
		///     is performed against the already existing serialports and the new serialports.
		///     If the match is available then the "FromSerialPort" properties of a p2p connection is updated.
		/// </summary>
		/// <param name="serialPort">New serial port that cab be a "from serial port" for a p2p connection</param>
		private void UpdateP2PConnections(ISerialPort serialPort, P2PUpdateReason reason)
		{

		}

		#endregion Serial Public Methods


		private void RegisterInterpreter(ISerialPortInterpreter Interpreter)
		{

		}

		private void UnRegisterInterpreter(ISerialPortInterpreter Interpreter)
		{

		}

		#region External Serial Ports Methods

		/// <summary>
		///     The method allows the existence of external serial ports. In the uRestIO this will be a io usb bay connector.
		///     The methods adds a new "virtual" serial port to the serialport list.
		/// </summary>
		/// <param name="Id"> The serial number of the connector. </param>
		public bool CreateExternalSerialPort(int Id, string portName, ISerialPortPhysical physical)
		{
return true;
		}

		public void DeleteExternalSerialPort(int Id)
		{

		}
		#endregion

		#region IService Members

		public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
		{
return true;
		}


		public override bool Initialize()
		{
return true;
		}

		public override bool IsServiceEnabled()
		{
return true;
		}


		public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
		{
return null;
		}

		public override List<PropertyDescription> SaveProperties(PropertyNameList propertyNames)
		{
return null;
		}

		/// <summary>
		/// An out parameter must be assigned on every return path, so instance is set to null
		/// before returning.
		/// </summary>
		protected override PropertyInfo GetPropertyInfo(string propertyName, string alternatePropertyName,
			out object instance)
		{
			instance = null;
return null;
		}

		public override string[] GetInstanceNames(string componentName)
		{
return null;
		}

		public override void Shutdown()
		{

		}



		public override bool Validate()
		{
return true;
		}

		/// <summary>
		/// Overrides the base Dispose, so the base class cleanup runs only if this override calls
		/// it.
		/// </summary>
		public override void Dispose()
		{

		}
		#endregion








		#region Properties
		/// <summary>
		/// This is the only Count in these services with IsPublic set to true.
		/// </summary>
		[Property(ComponentAttributeName = "#.count", ServiceName = "SerialPortManager", HttpServiceName = "io", ReadAccess = AccessLevel.Operator, IsPublic = true, IsCodeDefined = true)]
		public int Count
		{
			get { return 0; }
		}
		#endregion


		#region System Events

		/// <summary>
		/// Board start and stop drive port creation and deletion per BoardInfoBoard. These topic
		/// strings must match the publisher.
		/// </summary>
		[EventSubscriber("System/BoardStarted")]
		public void OnCpuStart(object sender, string topicName, EventArgs e)
		{

		}


		[EventSubscriber("System/BoardStopped")]
		public void OnCpuStop(object sender, string topicName, EventArgs e)
		{

		}

		/// <summary>
		/// Invoked by the ActivationManager service to when MP.txt files needs to be activated for logging purposes.
		/// </summary>
		/// <param name="sender">ActivationManager Service</param>
		/// <param name="e">EventArgs</param>
		[EventSubscriber("System/ActivateLog")]
		public void OnActivateLog(object sender, string topicName, EventArgs e)
		{

		}
		#endregion

		#region IEventSubscribers Members

		public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
		{
return null;
		}

		#endregion
	}
}
