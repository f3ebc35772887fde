/*
 * Specializes SerialPort for sensor ports, which keep only a configurable TCP port. The
 * constructor names the base port Internal and calls RemovePropertyRegInfo for the five serial
 * line settings, whose overrides throw on any get or set.
 */
using System;

using Ion.Services.Ports.Common;

namespace Ion.Services.Ports.Data
{
	public class SerialPortSensor : SerialPort
	{
        #region Registry Driven Properties
        /// <summary>
        /// Overridden only to attach the registry attribute, which limits the value to 1..65535;
        /// the value is stored in the base class.
        /// </summary>
        [Framework.PropertyAttribute(ComponentAttributeName = "#.tcpport", MinValue = 1, MaxValue = 65535,
            ReadAccess = 4, HttpServiceName = "io", ServiceName = "SerialPortManager")]
        public override UInt16 TcpPort
        {
            get { return base.TcpPort; }
            set { base.TcpPort = value; }
        }
        #endregion

        #region Registry Driven Properties not Applicable to Sensor Type Serial Ports
        /// <summary>
        /// Any get or set of these five line settings throws, so code that reads line settings must
        /// not receive a sensor port.
        /// </summary>
        public override String Mode { get { throw new Exception("Paramter Mode not supported"); } set { throw new Exception("Paramter Mode not supported"); } }

        public override Int32 BaudRate { get { throw new Exception("Paramter BaudRate not supported"); } set { throw new Exception("Paramter BaudRate not supported"); } }

        public override Int32 DataBits { get { throw new Exception("Paramter DataBits not supported"); } set { throw new Exception("Paramter DataBits not supported"); } }

        public override String StopBits { get { throw new Exception("Paramter StopBits not supported"); } set { throw new Exception("Paramter StopBits not supported"); } }

        public override String Parity { get { throw new Exception("Paramter Parity not supported"); } set { throw new Exception("Paramter Parity not supported"); } }
        #endregion

		#region CONSTRUCTOR
		public SerialPortSensor(SerialPortBase SerialBase, Framework.ISerialPortPhysical Physical, bool ManagedBySerialPortManager, bool CreateNetListener) 
            : base(SerialBase, Physical, ManagedBySerialPortManager, CreateNetListener)
		{
			// Runs after the base constructor, so that constructor still sees the name SerialBase
			// had before.
			SerialBase.PortName = "Internal";

			RemovePropertyRegInfo("Mode"); 
			RemovePropertyRegInfo("BaudRate"); 
			RemovePropertyRegInfo("DataBits");
			RemovePropertyRegInfo("StopBits");
			RemovePropertyRegInfo("Parity");
		}
		#endregion
	}
}
