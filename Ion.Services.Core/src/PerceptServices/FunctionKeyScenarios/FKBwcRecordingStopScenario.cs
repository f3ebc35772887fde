/*
 * Stops continuous recording when the record key alone is held for 4 s or more, or when Listen or
 * Play alone is held that long with EE enabled. Both triggers require the camera to be undocked,
 * out of privacy mode and without AlwaysRecord. With no BodyCam, privacy and AlwaysRecord both
 * count as off. The EE check caches the talranex.enabled property once the lookup finds it, and
 * IntrinsicallySafe boards always count as EE enabled.
 */
using System;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using Ion.Services.Core.Common.FunctionKeyScenario;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenario(AvailableFunc = nameof(FKBwcRecordingStopScenario.IsAvailable))]
    public class FKBwcRecordingStopScenario : FunctionKeyScenario
    {
        /// <summary>
        /// Read once in the constructor and not rechecked afterwards.
        /// </summary>
        private readonly BoardInfoOemId m_OemId;
        /// <summary>
        /// Stays null until the property lookup succeeds, so each IsEeEnabled call retries the
        /// lookup while the property is missing.
        /// </summary>
        private PropertyDescription m_Talranex_pd;


        #region Public members
        #region Constructors

        public FKBwcRecordingStopScenario()
            : base("crecording_stop")
        {
            m_OemId = BoardInfoWrapper.GetOemId();

            Triggers =
            [
                new()
                {
                    // The 4 s hold distinguishes this from the quick-press start on the same keys.
                    // Blocked while AlwaysRecord is set.
                    Keys = [ (int)PerceptKeys.RecordButton ],
                    MatchType = FKKeyMatchType.AnySinglePress,
                    MinDelay = 4000,
                    MaxDelay = int.MaxValue, // Pressed for 4+ seconds
                    IsAllowedFunc = () => !Docked && !(BodyCam?.IsPrivacyModeEnabled ?? false) && !(BodyCam?.AlwaysRecord ?? false)
                },
                new()
                {
                    Keys = [ (int)PerceptKeys.ListenButton, (int)PerceptKeys.PlayButton ],
                    MatchType = FKKeyMatchType.AnySinglePress,
                    MinDelay = 4000,
                    MaxDelay = int.MaxValue, // Pressed for 4+ seconds
                    IsAllowedFunc = () => !Docked && !(BodyCam?.IsPrivacyModeEnabled ?? false) && !(BodyCam?.AlwaysRecord ?? false) && IsEeEnabled()
                }
            ];
        }

        #endregion

        private bool IsEeEnabled()
        {
            m_Talranex_pd ??= ServiceManager.GetInstance().GetPropertyDescription("talranex.enabled");

            // For example, a board that is not IntrinsicallySafe and has talranex.enabled set to
            // false gives false, so the Listen and Play trigger is not allowed.
            return m_OemId == BoardInfoOemId.IntrinsicallySafe || (m_Talranex_pd != null && Convert.ToBoolean(m_Talranex_pd.Value));
        }

        public override void Run()
        {
            BodyCam?.OnFKScenario(PerceptFKScenarios.ContinuousRecordingStop);
            // Passes stop as true and never sends the event, unlike the start scenario.
            BodyCam?.ContinuousRecordingTriggered(stop: true, sendEvent: false);
        }
        #endregion

        public static bool IsAvailable()
            => BoardInfoWrapper.IsBodycam() &&
               BoardInfoWrapper.GetProductId() != BoardInfoProductId.BodyCamNano;
    }
}
