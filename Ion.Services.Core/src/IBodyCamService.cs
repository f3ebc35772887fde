using System.Collections.Generic;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Interfaces;

namespace Ion.Services.Core
{
    /// <summary>
    /// Body camera control surface used by the menu, the function-key manager and the display.
    /// </summary>
    public interface IBodyCamService
    {
        /// <summary>
        /// Flag indicating if the system is in silent mode
        /// </summary>
        bool Silent { get; set; }

        /// <summary>
        /// Current recording state
        /// </summary>
        BCRecordingState CurrentRecordingState { get; }

        /// <summary>
        /// Used by the fkmanager to get the list of scenarios that are supported in this version
        /// </summary>
        List<string> GetFKScenarioIds();

        /// <summary>
        /// Generically used by the fkmanager to get the description of a supported scenario requested by id
        /// </summary>
        IFKScenarioDescription GetFKScenarioDescription(string identifier);

        /// <summary>
        /// Trigger or stop event recording
        /// </summary>
        void EventRecordingTriggered(bool stop = false);

        /// <summary>
        /// Trigger or stop continuous recording
        /// </summary>
        /// <param name="sendEvent">If true, then send a String event/trigger this transition</param>
        void ContinuousRecordingTriggered(bool stop, bool sendEvent);

        /// <summary>
        /// Indicates if continuous recording mode is enabled. 
        /// </summary>
        bool IsContinuousRecordingEnabled { get; }

        /// <summary>
        /// Send snapshot string event with provided token and on the provided topic
        /// </summary>
        void SendRecordSnapshot(string token, string topic);

        /// <summary>
        /// Refresh display screen with updated information
        /// </summary>
        void RefreshDisplayScreenInformation();

        /// <summary>
        /// Execute of function key scenario
        /// </summary>
        void OnFKScenario(BCFKScenarios fkScenario);

        /// <summary>
        /// Force media offload
        /// </summary>
        bool ForceOffload();

        /// <summary>
        /// Update I/O remapping setting
        /// </summary>
        void IoRemap(int io1, int io2);

        /// <summary>
        /// Enter battery transport mode state
        /// </summary>
        void BatteryTransportModeOn();

        /// <summary>
        /// Trigger privacy mode (display off, lock up functional buttons, etc)
        /// </summary>
        void PrivacyTriggered(bool enable);

        /// <summary>
        /// Trigger a haptic feedback
        /// </summary>
        void SendHapticsFeedback(PredifinedHapticsPattern pattern);

        /// <summary>
        /// Privacy mode enabled
        /// </summary>
        bool IsPrivacyModeEnabled { get; }

        /// <summary>
        /// If true, system config property 'CentralServices.wearerIdRequired' is enabled/true
        /// </summary>
        bool WearerIdRequired { get; set; }

        /// <summary>
        /// Flag indicating if the operator should be required to enter a new wearer ID when the device is off-charger
        /// for a certain period of time.
        /// </summary>
        bool WearerIdResetWhenCharging { get; set; }

        /// <summary>
        /// Current wearer ID value
        /// </summary>
        string CurrentWearerId { get; }

        /// <summary>
        /// Current wearer selected language. Empty string if not available.
        /// </summary>
        string CurrentWearerLanguage { get; }
    }
}
