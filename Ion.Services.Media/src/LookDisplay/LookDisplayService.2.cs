/*
 * Declares a service the framework locates through its class attributes, with handlers bound by
 * name to system event topics. In the code shown here, each lifecycle override reports success
 * without doing any work, and each event handler returns without acting. The display, interpreter
 * and playlist helpers have empty bodies. Values that would otherwise be built, namely the serial
 * port name, its list of choices and the serial command bytes, come back as null. Every member
 * carries NoInlining, so the JIT keeps each one as a separate call frame.
 */
using System;
using System.IO.Ports;
using System.Collections.Generic;
using System.ComponentModel;


using Ion.Common;
using Ion.Framework;
using Ion.Framework.Audit;
using Ion.Framework.Service;
using Ion.Framework.Utilities;

using Ion.Hardware.Devices.Version;
using Ion.Hardware.Devices.Board;
using Ion.Services.Media.Data;
using Ion.Services.Ports.Common;
using System.Runtime.CompilerServices;


namespace Ion.Services.Media.LookDisplay
{
	/// <summary>
	/// Look Display Service
	/// </summary>
	[ServiceCategory("D1609C00-5D68-45A6-8B16-BBBD3DD25883"), ServiceVersion("1.0"), ServiceConfiguration(typeof (LookDisplayServiceConfiguration)),
	DisplayName("Look Display Service"), Description("Look Display service"), ServiceIdentifier("LookDisplayService"), HealthCheck("SimpleMediaIndexService", "LookDisplay", "internalservice", "Internal Services")]
	public class LookDisplayService : BaseService, IEventSubscribers
	{

        /// <summary>
        /// The parameterless constructor sets nothing, so a new instance starts with all state at
        /// its defaults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LookDisplayService ()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool InitializeDatabase (bool resetConfiguration, bool toDefault)
        {
            // Both flags are ignored, so a reset or default request succeeds without changing
            // anything.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Initialize()
		{
            // Initialization reports success unconditionally; nothing is set up before returning.
            return true;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Shutdown ()
		{
			// Nothing in this class is started, so Shutdown has nothing to release and returns at
			// once.
			return;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Validate()
		{
		  // Validation passes on every call.
		  return true;
		}


		/// <summary>
		/// The PossibleValues string matches the name of the SerialPortValues property below and is
		/// linked only by that text, so renaming one means updating the other;
		/// IsPossibleValuesDynamic marks the list as computed rather than fixed.
		/// </summary>
		[Property(ComponentAttributeName = "#.serialport", PossibleValues = "SerialPortValues", IsPossibleValuesDynamic = true)]
		public string SerialPort
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The getter returns null and the setter discards its value, so a port name that
                // is written is not read back.
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
		}

		public string SerialPortValues
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
			  // Returns null, so no list of selectable ports is supplied.
			  return null;
			}
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BoardInfoWrapper_OnSystemBooted()
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        [EventSubscriber("System/OnServicesRegistered")]
        public void OnServicesRegistered(object sender, string topicName, EventArgs e)
        {
            // Leaves early once the service is already OK or threads are shutting down; when
            // neither holds, execution also reaches the end with no further effect.
            if (ServiceOK || ThreadMan.ThreadsShuttingDown) return;
        }

        /// <summary>
        /// Receives an interpreter together with an added-or-removed flag, and ignores both.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnInterpreterUpdate(Ion.Services.Ports.Common.IInterpreterPublic Interpreter, bool IsAdded)
		{        
		}

        /// <summary>
        /// The EventSubscriber attribute ties this handler to the topic string, so renaming the
        /// method does not change what it receives; the body takes no action.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EventSubscriber("System/ComponentsChange")]
        public void OnComponentsChange(object sender, string topicName, EventArgs e)
		{
		}

        /// <summary>
        /// Bound to the firmware upgrade progress topic; the event arguments are not read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EventSubscriber("System/FirmwareUpgradeProgress")]
        public void OnFirmwareUpgradeProgress(object sender, string topicName, EventArgs e)
		{
		}

        /// <summary>
        /// Bound to the drive list topic rather than a name matching the method; the body is empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EventSubscriber("System/DriveListChanged")]
        public void OnStorageUpdate(object sender, string topicName, EventArgs e)
		{
		}

        /// <summary>
        /// Takes an interpreter message and discards it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void NewInterpreterMessage(Ion.Services.Ports.Common.IInterpreterPublicMsg Msg)
		{    
		}

        /// <summary>
        /// Receives a validity flag and a file count; neither one changes any state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPlaylistChanged(bool PlaylistValid, int FileCount)
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartDisplay()
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopDisplay()
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool DisplayThreadStop(int threadId, Exception e)
		{
			// Returns true for any thread id and any exception, without inspecting either.
			return true;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Display()
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateDisplay()
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] GenerateSerialCommand(string Line1, string Line2)
		{
			// Returns null for any pair of lines, including null or empty ones; no command bytes
			// are assembled.
			return null;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
		{
		  // Returns null regardless of how many handlers in this class carry EventSubscriber
		  // attributes.
		  return null;
		}

	}
}
