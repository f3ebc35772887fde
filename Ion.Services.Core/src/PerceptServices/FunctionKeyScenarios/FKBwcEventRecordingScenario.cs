/*
 * Starts event recording on a short tap of ListenButton or PlayButton alone, on body cameras other
 * than the Nano, when undocked, with privacy mode off and EE not enabled. The Listen/Play trigger
 * in FKBwcRecordingScenario requires EE to be enabled, so a lone tap of either key leads here when
 * EE is off and to continuous recording when it is on.
 */
using System;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using Ion.Services.Core.Common.FunctionKeyScenario;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenario(AvailableFunc = nameof(FKBwcEventRecordingScenario.IsAvailable))]
    public class FKBwcEventRecordingScenario : FunctionKeyScenario
    {
        private readonly BoardInfoOemId m_OemId;
        /// <summary>
        /// This field is cached after the first lookup that finds the property; while the lookup
        /// returns null, every IsEeEnabled call tries again.
        /// </summary>
        private PropertyDescription m_Talranex_pd;


        #region Public members
        #region Constructors

        public FKBwcEventRecordingScenario()
            : base("erecording")
        {
            m_OemId = BoardInfoWrapper.GetOemId();

            Triggers =
            [
                new()
                {
                    Keys = [ (int)PerceptKeys.ListenButton, (int)PerceptKeys.PlayButton ],
                    MatchType = FKKeyMatchType.AnySinglePress,
                    MinDelay = 0,
                    MaxDelay = 3000, // Click and quick release
                    IsAllowedFunc = () => !Docked && !(BodyCam?.IsPrivacyModeEnabled ?? false) && !IsEeEnabled()
                }
            ];
        }

        #endregion

        /// <summary>
        /// Returns true for an IntrinsicallySafe OEM id, whatever the property holds. Otherwise it
        /// is true only if talranex.enabled exists and Convert.ToBoolean turns its value into true,
        /// so a missing property counts as off.
        /// </summary>
        private bool IsEeEnabled()
        {
            m_Talranex_pd ??= ServiceManager.GetInstance().GetPropertyDescription("talranex.enabled");

            return m_OemId == BoardInfoOemId.IntrinsicallySafe || (m_Talranex_pd != null && Convert.ToBoolean(m_Talranex_pd.Value));
        }

        public override void Run()
        {
            BodyCam?.OnFKScenario(PerceptFKScenarios.EventRecording);
            // Every run passes stop: false, so this scenario never asks for a stop.
            BodyCam?.EventRecordingTriggered(stop: false);
        }
        #endregion

        public static bool IsAvailable()
            => BoardInfoWrapper.IsBodycam() &&
               BoardInfoWrapper.GetProductId() != BoardInfoProductId.BodyCamNano;
    }
}
