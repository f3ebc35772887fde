using System;
using System.Net.Sockets;
using System.Timers;

namespace Ion.Framework.UnitDiscovery
{
	/// <summary>
	/// Discovery entry carrying the port numbers and input/output counts a unit reports about
	/// itself.
	/// </summary>
	public class AltetixUnitDiscoveryEntry : UnitDiscoveryEntry, IAltetixDeviceInformation
	{
		#region public properties
		/// <summary>
		/// Gets or sets the entry's ION API port.
		/// </summary>
		/// <value>The ION API port.</value>
		public UInt16 IonApiPort
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the entry's port that provides secure access to the ION API.
		/// </summary>
		/// <value>The ION API secure port.</value>
		public UInt16 IonApiSecurePort
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the number of video inputs this unit has.
		/// </summary>
		/// <value>The nb video inputs.</value>
		public UInt32 NbVideoInputs
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the number of video outputs this unit has.
		/// </summary>
		/// <value>The nb video outputs.</value>
		public UInt32 NbVideoOutputs
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the number of audio inputs this unit has.
		/// </summary>
		/// <value>The nb audio inputs.</value>
		public UInt32 NbAudioInputs
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the number of audio outputs this unit has.
		/// </summary>
		/// <value>The nb audio outputs.</value>
		public UInt32 NbAudioOutputs
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the number of input pins this unit has.
		/// </summary>
		/// <value>The number of input pins.</value>
		public UInt32 NbInputPins
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the number of output relays this unit has.
		/// </summary>
		/// <value>The number of output relays.</value>
		public UInt32 NbOutputRelays
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the number of PWM outputs this unit has.
		/// </summary>
		/// <value>The number of PWM outputs.</value>
		public UInt32 NbPwmOutput
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the number of serial ports this unit has.
		/// </summary>
		/// <value>The number of serial ports.</value>
		public UInt32 NbSerialPorts
		{
			get;
			set;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AltetixUnitDiscoveryEntry"/> class.
		/// </summary>
		public AltetixUnitDiscoveryEntry() : base()
		{
			// Zero acts as the "not reported" value for every port and count; NbPwmOutput is not
			// set here and relies on the UInt32 default of zero.
			IonApiPort = 0;
			IonApiSecurePort = 0;
			NbVideoInputs = 0;
			NbVideoOutputs = 0;
			NbAudioInputs = 0;
			NbAudioOutputs = 0;
			NbInputPins = 0;
			NbOutputRelays = 0;
			NbSerialPorts = 0;
		}

		/// <summary>
		/// Copy constructor; the base copies the shared discovery fields and this body copies every
		/// member declared here, including NbPwmOutput. Passing null throws before any field is
		/// copied.
		/// </summary>
		public AltetixUnitDiscoveryEntry(AltetixUnitDiscoveryEntry entry) : base(entry)
		{
			IonApiPort = entry.IonApiPort;
			IonApiSecurePort = entry.IonApiSecurePort;
			NbVideoInputs = entry.NbVideoInputs;
			NbVideoOutputs = entry.NbVideoOutputs;
			NbAudioInputs = entry.NbAudioInputs;
			NbAudioOutputs = entry.NbAudioOutputs;
			NbInputPins = entry.NbInputPins;
			NbOutputRelays = entry.NbOutputRelays;
			NbPwmOutput = entry.NbPwmOutput;
			NbSerialPorts = entry.NbSerialPorts;
		}
		#endregion
	}
}
