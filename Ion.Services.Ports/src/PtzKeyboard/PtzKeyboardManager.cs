/*
 * Holds the settings for a PTZ keyboard (type, IP address, communication key) and keeps at most
 * one keyboard instance running to match them. The settings live in m_Configuration, which
 * InitializeDatabase loads; the property setters validate values and write them there.
 * ResetKeyboard stops and detaches any current keyboard, then builds a new one from the stored
 * settings. It runs when the agent-started event arrives and after every SetProperties call.
 * Connection changes reported by the keyboard are re-raised as a
 * "Ptz/KeyboardConnectionStateChanged" event, and Connected reads the live keyboard's state.
 */
using System;
using System.ComponentModel;
using Ion.Services.Core.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Data;
using System.Collections.Generic;

namespace Ion.Services.Ports.PtzKeyboard
{
    #region PTZ Keyboard Manager Service

    /// <summary>
    /// Registered as a service with its own health check entry. Its state is set to critical when
    /// database setup or initialization fails, and to healthy after initialization succeeds.
    /// </summary>
    [ServiceIdentifier("PtzKeyboardManager")]
    [DisplayName("PTZ Keyboard Manager Service")]
    [Description("PTZ Keyboard Manager Service")]
    [ServiceVersion("1.0")]
    [HealthCheck("PtzKeyboardManager", "PTZ Keyboard Manager", "internalservice", default(HealthCheckState))]
    public class PtzKeyboardManager : 
        BaseService,
        IPtzKeyboardManager,
        IEventSubscribers
    {

        #region Properties

        /// <summary>
        /// These strings are matched exactly by the switch in ResetKeyboard and are offered as the
        /// allowed values of KeyboardType, so a stored value must equal one of them character for
        /// character.
        /// </summary>
        private const string KEYBOARDTYPE_NONE                  = "none";
        private const string KEYBOARDTYPE_PANASONIC_WV_CU980    = "panasonic_wv_cu980";

        /// <summary>
        /// The running keyboard, or null before the first reset and when the type is "none" or
        /// unknown. Only ResetKeyboard replaces it.
        /// </summary>
        private IPtzKeyboard m_Keyboard;

        [PropertyAttribute(
            ComponentAttributeName = "#.keyboardtype",
            PossibleValues = "KeyboardTypePossibleValues",
            IsPossibleValuesDynamic = true,             
            ReadAccess = IonRole.Poweruser,
            WriteAccess = IonRole.Poweruser,
            HttpServiceName = ServicesCommon.Io,
            ServiceName = ServicesCommon.PtzKeyboardManager,
            IsExportable = true)]
        public string KeyboardType
        {
            get
            {
                return (string)m_Configuration["KeyboardType"];
            }
            set
            {
                // Validated before it is stored. Setting the type does not itself rebuild the
                // keyboard; that happens in SetProperties or on agent start.
                AttributeValidation.Validate(this, this.ToString() + ".keyboardtype", value);
                m_Configuration["KeyboardType"] = value;
            }
        }

        /// <summary>
        /// Referenced by name from KeyboardType's PossibleValues and produces
        /// "none,panasonic_wv_cu980".
        /// </summary>
        private string KeyboardTypePossibleValues
        {
            get
            {
                return string.Format(
                    "{0},{1}", 
                    KEYBOARDTYPE_NONE, 
                    KEYBOARDTYPE_PANASONIC_WV_CU980);
            }
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.keyboardipaddress",
            ReadAccess = IonRole.Poweruser,
            WriteAccess = IonRole.Poweruser,
            MaxSize = 16,
            HttpServiceName = ServicesCommon.Io,
            ServiceName = ServicesCommon.PtzKeyboardManager,
            IsExportable = true)]
        public string KeyboardIPAddress
        {
            get
            {
                return (string)m_Configuration["KeyboardIPAddress"] ?? "0.0.0.0";
            }
            set
            {
                var ip = IPAddressEx.Parse(value);
                // Only an IPv4 unicast address is accepted. The throw comes before the generic
                // validation and before the stored value changes.
                if (!ip.IsIPv4Unicast)
                {
                    throw new Exception("KeyboardIPAddress is not a valid unicast IP address.");
                }

                AttributeValidation.Validate(this, this.ToString() + ".keyboardipaddress", value);
                m_Configuration["KeyboardIPAddress"] = value;
            }
        }

        /// <summary>
        /// Marked as a password, capped at 8 characters and left out of exports, unlike the other
        /// settings.
        /// </summary>
        [PropertyAttribute(
            ComponentAttributeName = "#.communicationkey",
            MaxSize = 8,
            IsPassword = true,
            ReadAccess = IonRole.Poweruser,
            WriteAccess = IonRole.Poweruser,
            HttpServiceName = ServicesCommon.Io,
            ServiceName = ServicesCommon.PtzKeyboardManager,
            IsExportable = false)]
        public string CommunicationKey
        {
            get
            {
                return (string)m_Configuration["CommunicationKey"];
            }
            set
            {
                AttributeValidation.Validate(this, this.ToString() + ".communicationkey", value);
                m_Configuration["CommunicationKey"] = value;
            }
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.connected",
            ReadAccess = IonRole.Poweruser,
            ReadOnly = true,
            HttpServiceName = ServicesCommon.Io,
            ServiceName = ServicesCommon.PtzKeyboardManager)]
        public bool Connected
        {
            get
            {
                // Reports false whenever no keyboard exists, for example with type "none" or an
                // unknown type.
                var connected = false;
                if (m_Keyboard != null)
                    connected = m_Keyboard.Connected;

                return connected;
            }
        }

        #endregion

        #region Constructor

        public PtzKeyboardManager() : base("ptzkeyboard", true)
        {
            // register all DataObject properties
            AddPropertyRegInfo("KeyboardType");
            // Each registered name matches a public property of this class.
            AddPropertyRegInfo("KeyboardIPAddress");
            AddPropertyRegInfo("CommunicationKey");
            AddPropertyRegInfo("Connected");
        }

        #endregion

        #region BaseService Implementation

        ///////////////////////////////////////////////////////////////////////
        public override bool InitializeDatabase()
        {
            try
            {
                CreateDatabase(
                    new string[] { 
                        "PtzKeyboardManagerConfiguration.xml" }, 
                    new string[] { 
                        "PtzKeyboardManagerConfiguration" },
                    Resource.ResourceManager);

                // Runs after the database is created. Every settings getter reads from
                // m_Configuration, so they all depend on this load.
                m_Configuration = Ion.Framework.Service.Configuration.Retrieve(
                    ServicesCommon.PtzKeyboardManager,
                    this.GetType().Name,
                    typeof(PtzKeyboardManagerConfiguration),
                    false);
            }
            catch
            {
                // A failure in either database creation or configuration loading marks the service
                // critical with a database creation error code.
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(
                    Description.Identifier,
                    HealthCheckErrorCode.database_creation_failure);

                return false;
            }

            return true;
        }

        ///////////////////////////////////////////////////////////////////////
        public override bool Initialize()
        {
            try
            {
                // A false result and an exception both mark the service critical with the
                // initialization error code. Only the exception path is also logged.
                if (!base.Initialize())
                {
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                    HealthCheckManager.GetInstance().AddErrorCode(
                        Description.Identifier,
                        HealthCheckErrorCode.initialization);

                    return false;
                }
            }
            catch (Exception e)
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(
                    Description.Identifier,
                    HealthCheckErrorCode.initialization);

                m_Logger.Log(TraceModule.ServiceManager, "Initialization error", e);

                return false;
            }

            // Healthy is set only after base initialization succeeds.
            HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;

            return true;
        }

        ///////////////////////////////////////////////////////////////////////
        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            // The base applies the new values first, so ResetKeyboard sees them. The keyboard is
            // then rebuilt on every call, even when none of the keyboard settings changed.
            var list = base.SetProperties(properties);

            ResetKeyboard();

            return list;
        }

        ///////////////////////////////////////////////////////////////////////
        public override bool Validate()
        {
            // Always reports the configuration as valid; range checks happen in the property
            // setters instead.
            return true;
        }

        #endregion

        #region IEventSubscribers Implementation

        ///////////////////////////////////////////////////////////////////////
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            List<EventSubscriberAttribute> subscribers = new List<EventSubscriberAttribute>();

            // The keyboard is first created when the agent has started, not in the constructor.
            subscribers.Add(new EventSubscriberAttribute(
                "System/PostOnAgentStarted",
                new Action<object, string, EventArgs>(OnAgentStarted)));

            return subscribers.GetEnumerator();
        }
        #endregion

        public void OnAgentStarted(object sender, string topicName, EventArgs e)
        {
            ResetKeyboard();
        }

        public void OnKeyboardConnectionChanged(IPtzKeyboard keyboard, bool connected)
        {
            var args = new EventManagerArgs(
                ServicesCommon.PtzKeyboardManager);
            // The state travels as bool.ToString text, so subscribers receive "True" or "False".
            args["Connected"] = connected.ToString();

            RaiseOnEventFired(
                ServicesCommon.PtzKeyboardManager, 
                "Ptz/KeyboardConnectionStateChanged", 
                args);
        }

        /// <summary>
        /// Rebuilds the keyboard from the stored settings. Calling it repeatedly is harmless,
        /// because the old instance is always torn down first.
        /// </summary>
        private void ResetKeyboard()
        {
            if (m_Keyboard != null)
            {
                // The old instance is stopped and its handler removed before the reference is
                // dropped, so it no longer raises connection events to this manager.
                m_Keyboard.Stop();
                m_Keyboard.OnConnectionChanged -= 
                    OnKeyboardConnectionChanged;
                m_Keyboard = null;
            }

            switch (KeyboardType)
            {
                case KEYBOARDTYPE_PANASONIC_WV_CU980:
                    {
                        // Address, key and handler are all set before Start, so a connection
                        // change raised while starting is already forwarded. The field is assigned
                        // only after Start returns.
                        var keyboard = new PtzKeyboard_WVCU980();
                        keyboard.Address = KeyboardIPAddress;
                        keyboard.CommunicationKey = CommunicationKey;
                        keyboard.OnConnectionChanged += OnKeyboardConnectionChanged;
                        keyboard.Start();
                        m_Keyboard = keyboard;
                    }
                    break;

                // With type "none", m_Keyboard stays null after the teardown above.
                case KEYBOARDTYPE_NONE:
                    // null keyboard instance
                    break;

                default:
                    // For an unknown type the error is only logged, not thrown. No keyboard runs
                    // and Connected reports false.
                    m_Logger.Log(
                        TraceModule.Ports,
                        new Exception(
                            "Unknown/unsupported PTZ keyboard type '" +
                            KeyboardType + "'"));
                    break;
            }
        }

    }

    #endregion

}
