using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Sockets;
using System.Transactions;

using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Ports.Properties;
using Ion.Services.Ports.Common;
using Ion.Framework.Log;

namespace Ion.Services.Ports.PtzKeyboard
{
    /// <summary>
    /// Implementation of IPtzKeyboardManager.
    /// </summary>
    [ServiceIdentifier("PtzKeyboardManager")]
    [System.ComponentModel.DisplayName("PTZ Keyboard Manager Service"),
    System.ComponentModel.Description("PTZ Keyboard Manager Service"),
    ServiceVersion("1.0"),
    HealthCheck("PtzKeyboardManager", "PTZ Keyboard Manager", "internalservice")]
    public class PtzKeyboardManager : BaseService, IPtzKeyboardManager, IEventSubscribers
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public PtzKeyboardManager()
        {
            
        }

        /// <summary>
        /// Keyboard Type
        /// </summary>
        [Property(ComponentAttributeName = "#.keyboardtype", 
            PossibleValues = "KeyboardTypePossibleValues", 
            IsPossibleValuesDynamic = true, 
            ReadAccess = ClaimKind.User, 
            WriteAccess = ClaimKind.Installer, 
            HttpServiceName = "io", 
            ServiceName = "PtzKeyboardManager",
            IsCodeDefined = true, 
            IsExportable = true)]
        public string KeyboardType { get; set; }

        /// <summary>
        /// The PossibleValues attribute on KeyboardType refers to this property by the string
        /// "KeyboardTypePossibleValues", with IsPossibleValuesDynamic set. Renaming it silently
        /// breaks that link, because the compiler does not check the string. It is private, so only
        /// the property framework reads it, through that name.
        /// </summary>
        private string KeyboardTypePossibleValues { get; }

        /// <summary>
        /// Keyboard Ip Address
        /// </summary>
        [Property(ComponentAttributeName = "#.keyboardipaddress", 
            ReadAccess = ClaimKind.User, 
            WriteAccess = ClaimKind.User,
            MaxSize = 16,
            HttpServiceName = "io", 
            ServiceName = "PtzKeyboardManager", 
            IsCodeDefined = true, 
            IsExportable = true)]
        public string KeyboardIPAddress { get; set; }

        /// <summary>
        /// Keyboard communication key
        /// </summary>
        [Property(ComponentAttributeName = "#.communicationkey",
            MaxSize = 8,
            IsPassword = true, 
            ReadAccess = ClaimKind.User, 
            WriteAccess = ClaimKind.Installer, 
            HttpServiceName = "io", 
            ServiceName = "PtzKeyboardManager", 
            IsCodeDefined = true, 
            IsExportable = false)]
        public string CommunicationKey { get; set; }

        /// <summary>
        /// Is the keyboard connected
        /// </summary>
        [Property(ComponentAttributeName = "#.connected", 
            ReadAccess = ClaimKind.User, 
            ReadOnly = true, 
            HttpServiceName = "io", 
            ServiceName = "PtzKeyboardManager", 
            IsCodeDefined = true)]
        public bool Connected { get; }

        /// <summary>
        /// See IService interface for details.
        /// </summary>
        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
        {
            // Returns true whatever resetConfiguration and toDefault are set to. Callers see
            // success even though no database work happens here.
            return true;
        }

        /// <summary>
        /// See IService interface for details.
        /// </summary>
        public override bool Initialize()
        {
            // Initialization always reports success, and this service has no setup step that can
            // fail.
            return true;
        }

        /// <summary>
        /// See IService interface for details.
        /// </summary>
        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            // Returns null rather than a list, so callers must check for null before using the
            // result as the set of applied or rejected properties.
            return null;
        }

        /// <summary>
        /// See IService interface for details.
        /// </summary>
        public override bool Validate()
        {
            // Validation always passes, so no configuration of this service is rejected at this
            // point.
            return true;
        }

        #region Event Subscribers
        /// <summary>
        /// Not meant to be called directly - This method is part of the IEventSuscribers interface
        /// </summary>
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // Returns null rather than an empty enumerator. A caller that enumerates without a
            // null check throws NullReferenceException, so this service must be treated as
            // declaring no subscribers.
            return null;
        }

        /// <summary>
        /// Called when the agent is started
        /// </summary>
        public void OnAgentStarted(object sender, string topicName, EventArgs e)
        {
            
        }
        #endregion

        /// <summary>
        /// Keyboard connection changed event handler.
        /// </summary>
        /// <param name="keyboard">Keyboard whose connection changed</param>
        /// <param name="connected">New connection state</param>
        public void OnKeyboardConnectionChanged(IPtzKeyboard keyboard, bool connected)
        {
            
        }

        /// <summary>
        /// Private, so it can only be invoked from inside this class.
        /// </summary>
        private void ResetKeyboard()
        {
           
        }
    }
}
