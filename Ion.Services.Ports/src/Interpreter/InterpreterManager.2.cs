/*
 * Declares the InterpreterManager service to the service framework through attributes, with its
 * health check starting in the initializing state, and implements the interpreter registration and
 * listing interfaces. As shown, initialization and validation report success without doing work,
 * Count reads zero, Register and Unregister keep no state, IsRegistered answers true for any
 * source, and the listing and subscriber queries return null, so callers must check those results
 * before use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Ion.Framework;
using Ion.Framework.Clock;
using Ion.Framework.ConfigData;
using Ion.Framework.Device;
using Ion.Framework.Messaging;
using Ion.Framework.Service;
using Ion.Services.Core;
using Ion.Services.Core.ConfigData;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Device;

namespace Ion.Services.Ports.Interpreter
{
    [Description("This is the Interpreter Manager IonService")]
    [DisplayName("InterpreterManager")]
    [ServiceIdentifier("InterpreterManager")]
    [HealthCheck("InterpreterManager", "Interpreter Manager", "internalservice", HealthCheckState.initializing)]
    [ServiceVersion("1.0")]
    public class InterpreterManager : BaseService, IInterpreterManagerCtrl, IInterpreterManager, IEventSubscribers
    {
        #region Overridden Methods

        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
        {
            return true;
        }

        public override bool Initialize()
        {
            return true;
        }

        public override void Shutdown()
        {
        }

        #endregion


        #region Properties

        /// <summary>
        /// Bound to the "#.count" component attribute; the getter yields 0 whatever has been
        /// registered.
        /// </summary>
        [Property(ComponentAttributeName = "#.count")]
        public int Count
        {
            get { return 0; }
        }

        #endregion


        #region Overridden Methods

        public override bool Validate()
        {
            return true;
        }

        #endregion


        #region Event Handlers

        /// <summary>
        /// Subscribed to the System/ActivateLog topic; the body ignores the sender, topic and
        /// arguments, so the event changes nothing.
        /// </summary>
        [EventSubscriber("System/ActivateLog")]
        public void OnActivateLog(object sender, string topicName, EventArgs e)
        {
        }

        #endregion


        #region IInterpreterManager Members

        /// <summary>
        /// Returns true for every source, including null or empty strings, without looking at any
        /// registration.
        /// </summary>
        public bool IsRegistered(string source)
        {
            return true;
        }

        public void Register(ISerialPortInterpreter interpreter)
        {
        }

        public void Unregister(ISerialPortInterpreter interpreter)
        {
        }

        public event InterpreterUpdate OnInterpreterUpdate;

        #endregion


        #region IInterpreterManagerCtrl Members

        public List<IInterpreterPublic> ListInterpreter()
        {
            return null;
        }

        #endregion


        #region IEventSubscribers Members

        /// <summary>
        /// Returns null rather than an enumerator, so a caller must check for null before
        /// iterating.
        /// </summary>
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return null;
        }

        #endregion
    }
}
