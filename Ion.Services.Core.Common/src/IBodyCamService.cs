using System.Collections.Generic;
using Ion.Services.Core.Common.FunctionKeyScenario;

namespace Ion.Services.Core.Common
{
    /// <summary>
    /// Operations and state of the body camera exposed to other services.
    /// </summary>
    public interface IBodyCamService
    {
        /// <summary>
        /// Specify that all the Body Cam modes should be silent.
        /// </summary>
        bool Silent
        {
            // Reading and writing are both part of the contract.
            get;
            set;
        }

        /// <summary>
        /// Is the device currently recording.
        /// </summary>
        PerceptRecordingState CurrentRecordingState { get; }

        /// <summary>
        /// Event Recording was Triggered
        /// </summary>
        /// <param name="stop">Stop the trigger.</param>
        void EventRecordingTriggered(bool stop = false);

        /// <summary>
        /// Continuous Recording was Triggered.
        /// </summary>
        void ContinuousRecordingTriggered(bool stop, bool sendEvent);

        /// <summary>
        /// Is continuous recording enabled.
        /// </summary>
        bool IsContinuousRecordingEnabled { get; }

        /// <summary>
        /// Force send a snapshot.
        /// </summary>
        /// <param name="token">token will be used to aggregate snapshots</param>
        /// <param name="topic">topic to send the snapshots to.</param>
        void SendRecordSnapshot(string token, string topic);

        /// <summary>
        /// Refresh the display to populate current data.
        /// </summary>
        void RefreshDisplayScreenInformation();

        /// <summary>
        /// Send Function Key Scenario
        /// </summary>
        /// <param name="fkScenario">FK scenario</param>
        void OnFKScenario(PerceptFKScenarios fkScenario);

        /// <summary>
        /// Get Function Key Scenarios
        /// </summary>
        /// <returns>List of Function Key scenarios</returns>
        IReadOnlyList<IFKScenarioDescription> FKScenarios { get; }

        /// <summary>
        /// Force an offload.
        /// </summary>
        bool ForceOffload();

        /// <summary>
        /// Remap the Digital IO's of the board.
        /// </summary>
        void IoRemap(int io1, int io2);

        /// <summary>
        /// Charges the battery for storage.
        /// </summary>
        void BatteryTransportModeOn();

        /// <summary>
        /// Start / Stop the privacy mode.
        /// </summary>
        /// <param name="enable">True to enable false to disable.</param>
        void PrivacyTriggered(bool enable);

        /// <summary>
        /// Send a haptics feedback pattern.
        /// </summary>
        void SendHapticsFeedback(PredifinedHapticsPattern pattern);

        /// <summary>
        /// Is the privacy mode enabled.
        /// </summary>
        bool IsPrivacyModeEnabled { get; }

        /// <summary>
        /// Gets or sets if WearerId is required on the start recording.
        /// </summary>
        bool WearerIdRequired {  get; set; }

        /// <summary>
        /// Gets or sets if WearerId should be reset when given must charge.
        /// </summary>
        bool WearerIdResetWhenCharging {  get; set; }

        /// <summary>
        /// Gets the current wearer id.
        /// </summary>
        string CurrentWearerId { get; }

        /// <summary>
        /// Gets the current wearer language. Defaulting to the systems language.
        /// </summary>
        string CurrentWearerLanguage { get; }

        /// <summary>
        /// Gets or sets AlwaysRecord.
        /// </summary>
        bool AlwaysRecord { get; set; }
    }
}
