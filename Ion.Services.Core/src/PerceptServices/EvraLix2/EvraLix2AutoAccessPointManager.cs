using System;
using System.Collections.Generic;
using System.Linq;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;

using Ion.Services.Core.Common;

namespace Ion.Services.Core.PerceptServices.EvraLix2
{
    /// <summary>
    /// Class responsible for handling the access point state following priority rules:
    /// 1. If auto access point is disabled then access point is left as it is.
    /// 2. If auto access point is enabled then:
    ///     a) if the body cam is docked from this moment on ignore the access point state and force access point = off.
    ///     b) if the body cam is on battery or was never docked from its startup then if the AutoAccessPoint was enabled, force access point = on.
    /// </summary>
    internal class EvraLix2AutoAccessPointManager
        :   IEventSubscribers
    {
        private readonly ISystemService m_SystemService; //Used in order to save the access point status after an update.
        private readonly PropertyDescription m_AccessPointProp; //Used in order to retrieve and update the status of the access point.
        private readonly PropertyDescription m_AutoAccessPointProp; //Used in order to retrieve the status of the auto access point.

        /// <summary>
        /// Starts false, so until a plugged event arrives the camera is treated as on battery.
        /// </summary>
        private bool m_IsRinnoBatteryPlugged;

        public EvraLix2AutoAccessPointManager(in ISystemService systemService, in PropertyDescription networkInterfaceAccessPointProp, in PropertyDescription autoAccessPointProp)
        {
            m_SystemService = systemService ?? throw new ArgumentNullException(nameof(systemService), "System service is required for the access point manager to function.");
            m_AccessPointProp = networkInterfaceAccessPointProp ?? throw new ArgumentNullException(nameof(networkInterfaceAccessPointProp), "NetworkInterfaceAccessPoint property description is required for the access point manager to function.");
            m_AutoAccessPointProp = autoAccessPointProp ?? throw new ArgumentNullException(nameof(autoAccessPointProp), "AutoAccessPoint property description is required for the access point manager to function.");

            // Registers in the constructor, so events can arrive before the caller has finished
            // setting up.
            EventManager.GetInstance().Register(this);
        }

        #region Settings
        public bool AccessPointState
        {
            // Reads the cached property value; the setter below writes through the system service
            // instead of changing this object.
            get => Convert.ToBoolean(m_AccessPointProp.Value);
            private set
            {
                // Builds a new description that reuses only the name and alternate name, then sets
                // and saves it. Every assignment persists, even when the value is unchanged.
                var propertyToUpdate = new PropertyDescription(new PropertyName(m_AccessPointProp.Name, m_AccessPointProp.AlternateName),
                                                               value);

                m_SystemService.SetProperties(new List<PropertyDescription>() { propertyToUpdate });
                m_SystemService.SaveProperties();
            }
        }

        /// <summary>
        /// The current setting of the auto access point. During the instance lifecycle this value can only be changed via 
        /// an event received from the EventManager.
        /// </summary>
        public bool AutoAccessPointState => Convert.ToBoolean(m_AutoAccessPointProp.Value);
        #endregion

        #region Events
        /// <summary>
        /// Gets the event subscribers for this class. The EventManager can iterate through these subscribers to automatically
        /// register them with their proper parameters as described in classes that implement IEventSubscribers interface.
        /// <para>This function is called automatically from EventManager.</para>
        /// </summary>
        /// <returns>An enumerator covering a collection of EventSubscriberAttribute, each object containing an alias name 
        /// pointing to the public function that will process the event.</returns>
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            var eventSubscribers = new List<EventSubscriberAttribute>
            {
                new EventSubscriberAttribute("System/BatteryPluggedStateChanged", this.OnPluggedStateChange),
                new EventSubscriberAttribute("Configuration/ConfigurationChanged", this.OnConfigurationChange)
            };

            return eventSubscribers.GetEnumerator();
        }

        private void OnConfigurationChange(object sender, string topicName, EventArgs e)
        {
            try
            {
                var configurationChanged = e as EventManagerArgs;
                // A missing or wrongly typed "ChangedList" makes this null and the Any call
                // throws. That is logged and rethrown to the event manager.
                var changedProperties = configurationChanged.Args["ChangedList"] as List<ConfigurationChangedInfo>;

                if (changedProperties.Any(p => p.AttributeName == "bodycam.autoaccesspoint"))
                {
                    // Only a change to the auto setting triggers this. Turning auto on applies the
                    // current plugged state straight away; turning it off leaves the access point
                    // as it is.
                    ChangeAccessPointState();
                }
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.Comms, TraceLevel.Warning, $"{nameof(EvraLix2AutoAccessPointManager)}: unable to process {topicName} event\n => {ex.Message}");

                throw;
            }
        }

        private void OnPluggedStateChange(object sender, string topicName, EventArgs e)
        {
            IonLogger.GetInstance().Log(TraceModule.Comms, TraceLevel.Debug, $"{nameof(EvraLix2AutoAccessPointManager)}: received event:{topicName} in {nameof(OnPluggedStateChange)}");

            try
            {
                var stateEvent = e as EventManagerArgs;
                // The flag is updated before the rule runs, and an unparseable event leaves it
                // unchanged and skips the rule.
                m_IsRinnoBatteryPlugged = Convert.ToBoolean(stateEvent[EventArgsNames.Plugged]);
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.Comms, TraceLevel.Warning, $"{nameof(EvraLix2AutoAccessPointManager)}: unable to process {topicName} event\n => {ex.Message}");

                throw;
            }

            ChangeAccessPointState();
        }

        /// <summary>
        /// The method applies the current rules in order to set the access point state.
        /// </summary>
        private void ChangeAccessPointState()
        {
            if (AutoAccessPointState /* auto state activated */ )
            {
                // When auto mode is on, the access point is off while docked and on while on
                // battery.
                AccessPointState = !m_IsRinnoBatteryPlugged;
            }
        }
        #endregion
    }
}
