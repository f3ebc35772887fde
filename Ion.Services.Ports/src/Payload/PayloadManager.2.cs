/*
 * Declares the PayloadManager service, a multiple-instance service over IPayload whose count is
 * exposed publicly to the "io" HTTP service. Initialization, enablement and validation all report
 * true, lookups by source or unique id and the payload list return null, and Count reads zero. The
 * handlers for CPU start and stop, PTZ status and payload synchronization accept their arguments
 * and do nothing. Unlike the handlers in IOManager and InterpreterManager, they carry no
 * EventSubscriber attribute, and GetEventSubscribers returns null. Callers should treat every
 * lookup result as possibly null.
 */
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
using Ion.Services.Ports.IO;

namespace Ion.Services.Ports.Payload
{
    /// <summary>
    /// The health check attribute starts this service in the initializing state under the
    /// "internalservice" category.
    /// </summary>
    [ServiceIdentifier("PayloadManager")]
    [HealthCheck("PayloadManager", "Payload Manager", "internalservice", HealthCheckState.initializing)]
    [ServiceVersion("1.0")]
    [DisplayName("PayloadManager")]
    [Description("Payload Manager Service")]
    /// <summary>
    /// A service manager class for the payloads, their parameters and presets
    /// </summary>
    public class PayloadManager : BaseMultipleInstanceService<IPayload>, IPayloadManager, IEventSubscribers
    {
        #region Public Members

        /// <summary>
        /// Readable by any user (ePUBLIC) and served under the "io" HTTP service name, but the
        /// getter always yields 0 regardless of how many payloads exist.
        /// </summary>
        [Property(ComponentAttributeName = "#.count", IsPublic = true, ReadAccess = UserPermission.ePUBLIC, HttpServiceName = "io", ServiceName = "PayloadManager", IsCodeDefined = true)]
        public int Count
        {
            get { return 0; }
        }

        #endregion


        #region Overridden Methods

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

        /// <summary>
        /// Returns null for any input list, so a caller reading back the applied properties
        /// receives null rather than an empty list.
        /// </summary>
        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            return null;
        }

        /// <summary>
        /// Yields null for every component name, not an empty array.
        /// </summary>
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

        public override void Dispose()
        {
        }

        #endregion Overridden Methods


        #region Interface Methods

        /// <summary>
        /// Returns null for any source string, so the result must be null-checked.
        /// </summary>
        public IPayload GetPayload(string source)
        {
            return null;
        }

        /// <summary>
        /// Returns null for every unique id, including zero or negative values.
        /// </summary>
        public IPayload GetPayload(int uniqueId)
        {
            return null;
        }

        /// <summary>
        /// Returns null, not an empty list, so iterating the result without a check would throw.
        /// </summary>
        public IList<IPayload> GetPayloads()
        {
            return null;
        }

        public void ResetPayloadPresets()
        {
        }

        #endregion


        #region Private Methods/Functions

        /// <summary>
        /// Create the payload
        /// </summary>
        /// <param name="BoardId">The board ID</param>
        /// <returns>true if success</returns>
        private bool CreatePayloads(Ion.Framework.BoardInfoBoard BoardId)
        {
            // Reports success for any board argument, including null, without creating any
            // payload.
            return true;
        }

        /// <summary>
        /// Delete the payload
        /// </summary>
        /// <param name="BoardId">The board ID</param>
        private void DeletePayload(Ion.Framework.BoardInfoBoard BoardId)
        {
        }


        /// <summary>
        /// Create the payload parameters
        /// </summary>
        /// <param name="payloads">The payloads</param>
        /// <returns>true if success</returns>
        private bool CreatePayloadParameters(List<IPayload> payloads)
        {
            // Returns true for any list, whether null, empty or populated.
            return true;
        }


        /// <summary>
        /// Synchronize payload parameters
        /// </summary>
        /// <param name="protocol">The PTZ protocol</param>
        private void InternalSynchronizePayloadParameters(PtzProtocol protocol)
        {
        }

        /// <summary>
        /// Synchronize payload presets
        /// </summary>
        /// <param name="protocol">The PTZ protocol</param>
        private void InternalSynchronizePayloadPresets(PtzProtocol protocol)
        {
        }


        #endregion


        #region Event Handler

        /// <summary>
        /// Unlike IOManager.OnCpuStart, this handler has no EventSubscriber attribute, and its body
        /// reads none of its arguments.
        /// </summary>
        public void OnCpuStart(object sender, string topicName, EventArgs e)
        {
        }

        public void OnCpuStop(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Takes the PTZ status change notification and ignores the sender, topic and event
        /// arguments.
        /// </summary>
        public void OnPtzStatusChanged(object sender, string topicName, EventArgs e)
        {
        }

        public void OnSynchronizePayloadParameters(object sender, string topicName, EventArgs e)
        {
        }

        public void OnSynchronizePayloadPresets(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Returns null rather than listing the handlers above, so callers must check for null
        /// before iterating.
        /// </summary>
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return null;
        }

        #endregion
    }
}
