using System;
using System.Collections.Generic;
using System.ComponentModel;

using Ion.Framework;
using Ion.Framework.ConfigData;
using Ion.Framework.Device;
using Ion.Framework.Service;
using Ion.Services.Core;
using Ion.Services.Ports.Alarm;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Data;
using Ion.Services.Ports.Device;
using Ion.Services.Ports.IO;

namespace Ion.Services.Ports.IO
{
    /// <summary>
    /// Registered as "IOManager", with health starting at Pending. Output relay instances are held
    /// through the multiple-instance base.
    /// </summary>
    [DisplayName("IOManager")]
    [Description("This is the I/O Manager IonService")]
    [HealthCheck("IOManager", "IO Manager", "internalservice", HealthCheckState.initializing)]
    [ServiceVersion("1.0")]
    [ServiceIdentifier("IOManager")]
    /// <summary>
    /// The Output Relay Manager.
    /// </summary>
    public class IOManager : BaseMultipleInstanceService<OutputRelay>, IIOManager, IEventSubscribers
    {
        #region Delete and Create functions

        /// <summary>
        /// Deletes the output relay.
        /// </summary>
        /// <param name="BoardId">The board.</param>
        private void DeleteOutputRelay(BoardInfoBoard BoardId)
        {
        }

        /// <summary>
        /// The isNew flag does not change the outcome: the result is true for new and existing
        /// boards alike.
        /// </summary>
        private bool SetupOutputRelay(BoardInfoBoard boardId, bool isNew)
        {
            return true;
        }


        /// <summary>
        /// Creates the output relay.
        /// </summary>
        /// <param name="BoardId">The board.</param>
        /// <returns>true if success</returns>
        private bool CreateOutputRelay(BoardInfoBoard BoardId)
        {
            // Always reports success for any BoardId.
            return true;
        }

        #endregion


        #region Overridden Methods

        /// <summary>
        /// Reports success for every combination of resetConfiguration and toDefault.
        /// </summary>
        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
        {
            return true;
        }

        public override bool Initialize()
        {
            return true;
        }

        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            // Returns null, not a list, so callers must treat null as "no descriptions returned".
            return null;
        }

        public override void Shutdown()
        {
        }

        public override bool Validate()
        {
            return true;
        }

        public override bool IsServiceEnabled()
        {
            return true;
        }

        #endregion


        #region Properties

        /// <summary>
        /// Unlike the payload count, this one is marked IsPublic = false, yet its read access is
        /// still public. The getter always yields 0.
        /// </summary>
        [Property(ServiceName = "IOManager", IsCodeDefined = true, IsPublic = false, ComponentAttributeName = "#.count", ReadAccess = UserPermission.ePUBLIC, HttpServiceName = "io")]
        public int Count
        {
            get { return 0; }
        }
        #endregion
    
        #region Private Methods
        /// <summary>
        /// Handles the system booted notification of the board info wrapper.
        /// </summary>
        private void BoardInfoWrapper_OnSystemBooted()
        {
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Handles the CPU start event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="topicName">Name of the topic.</param>
        /// <param name="e">The event arguments.</param>
        [EventSubscriber("System/BoardStarted")]
        public void OnCpuStart(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the CPU stop event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="topicName">Name of the topic.</param>
        /// <param name="e">The event arguments.</param>
        [EventSubscriber("System/BoardStopped")]
        public void OnCpuStop(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the state change.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="topicName">Name of the topic.</param>
        /// <param name="e">The event arguments.</param>            
        [EventSubscriber("OutputRelay/StateChangeInternal")]
        public void StateChange(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Gets the CPU and CPU output number of a board output.
        /// </summary>
        /// <param name="Board">The board.</param>
        /// <param name="BoardOutput">The board output.</param>
        /// <param name="Cpu">The CPU.</param>
        /// <param name="CpuOutput">The CPU output.</param>
        /// <returns>success</returns>
        public static bool GetCpuAndCpuOutputNo(BoardInfoBoard Board, uint BoardOutput, out BoardInfoCpu Cpu, out uint CpuOutput)
        {
            // The CPU is taken straight from the board. A null Board throws NullReferenceException
            // here, so the method never returns false for it.
            Cpu = Board.Cpu;
            // The output number passes through unchanged: board output 5 becomes CPU output 5,
            // with no offset or range check.
            CpuOutput = BoardOutput;
            // Always reports success, so callers cannot use the result to detect an unmapped
            // output.
            return true;
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Sets the state of the relay.
        /// </summary>
        /// <param name="Relay">The relay.</param>
        /// <param name="State">The state.</param>
        private void SetRelayState(OutputRelay Relay, OutputRelayState State)
        {
        }

        #endregion

        #region IEventSubscribers Members

        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // Returns null, so anything enumerating the subscribers must check first.
            return null;
        }

        #endregion
    }
}
