/*
 * Starts continuous recording on a short tap of RecordButton alone, or of ListenButton or
 * PlayButton alone when EE is enabled. Undocked and privacy-off are required, and the scenario
 * exists on body cameras other than the Nano. StartRecordingOnBootup starts the same recording
 * with none of the trigger conditions applied.
 */
using System;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using Ion.Services.Core.Common.FunctionKeyScenario;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenario(AvailableFunc = nameof(FKBwcRecordingScenario.IsAvailable))]
    public class FKBwcRecordingScenario : FunctionKeyScenario
    {
        /// <summary>
        /// The OEM id is read once, at construction; an IntrinsicallySafe id makes IsEeEnabled
        /// always true.
        /// </summary>
        private readonly BoardInfoOemId m_OemId;
        /// <summary>
        /// This cache of talranex.enabled is separate from the one in FKBwcEventRecordingScenario,
        /// and it is looked up again while null.
        /// </summary>
        private PropertyDescription m_Talranex_pd;

        #region Public members
        #region Constructors

        public FKBwcRecordingScenario()
            : base("crecording_start")
        {
            m_OemId = BoardInfoWrapper.GetOemId();

            Triggers =
            [
                new()
                {
                    // When EE is enabled, a lone Listen or Play tap matches here and not in
                    // FKBwcEventRecordingScenario, whose trigger requires EE to be off.
                    Keys = [ (int)PerceptKeys.RecordButton ],
                    MatchType = FKKeyMatchType.AnySinglePress,
                    MinDelay = 0,
                    MaxDelay = 3000, // Click and quick release
                    IsAllowedFunc = () => !Docked && !(BodyCam?.IsPrivacyModeEnabled ?? false)
                },
                new()
                {
                    Keys = [ (int)PerceptKeys.ListenButton, (int)PerceptKeys.PlayButton ],
                    MatchType = FKKeyMatchType.AnySinglePress,
                    MinDelay = 0,
                    MaxDelay = 3000, // Click and quick release
                    IsAllowedFunc = () => !Docked && !(BodyCam?.IsPrivacyModeEnabled ?? false) && IsEeEnabled()
                }
            ];
        }

        #endregion

        /// <summary>
        /// Uses the same rule as FKBwcEventRecordingScenario: an IntrinsicallySafe OEM, or
        /// talranex.enabled present and true. A missing property counts as off.
        /// </summary>
        private bool IsEeEnabled()
        {
            m_Talranex_pd ??= ServiceManager.GetInstance().GetPropertyDescription("talranex.enabled");

            return m_OemId == BoardInfoOemId.IntrinsicallySafe || (m_Talranex_pd != null && Convert.ToBoolean(m_Talranex_pd.Value));
        }

        /// <summary>
        /// IsEeEnabled is evaluated again when the scenario runs, so sendEvent follows the setting
        /// at that moment, not the one seen when the trigger was allowed.
        /// </summary>
        public override void Run()
        {
            BodyCam?.OnFKScenario(PerceptFKScenarios.ContinuousRecording);
            // The event is sent only when EE is off.
            BodyCam?.ContinuousRecordingTriggered(stop: false, sendEvent: !IsEeEnabled());
        }

        /// <summary>
        /// Activates recording on boot, ignoring the EE check.
        /// </summary>
        public void StartRecordingOnBootup()
        {
            // Skips all allow checks and sends no event.
            BodyCam?.OnFKScenario(PerceptFKScenarios.ContinuousRecording);
            // The false passed by position is the sendEvent argument.
            BodyCam?.ContinuousRecordingTriggered(stop: false, false);
        }

        #endregion

        public static bool IsAvailable()
            => BoardInfoWrapper.IsBodycam() &&
               BoardInfoWrapper.GetProductId() != BoardInfoProductId.BodyCamNano;
    }
}
