/*
 * Toggles privacy mode when exactly ListenButton and PlayButton are held together for 5000 ms or
 * more, on body cameras other than the Nano. The allow check weighs the
 * bodycamera.allowprivacymode setting against the current privacy state. Privacy can always be
 * turned off, even when docked or disallowed, but turning it on needs the setting and an undocked
 * device. Run takes the new state from the body-camera service and passes it to PrivacyTriggered.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using Ion.Services.Core.Common.FunctionKeyScenario;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenario(AvailableFunc = nameof(FKBwcPrivacyScenario.IsAvailable))]
    public class FKBwcPrivacyScenario : FunctionKeyScenario
    {
        /// <summary>
        /// Last requested privacy state. Each run requests the opposite of the state BodyCam
        /// reports, or of this value when BodyCam is unavailable.
        /// </summary>
        private bool m_PrivacyEnable;
        /// <summary>
        /// This field is cached once the property is found; a null result is looked up again on the
        /// next allow check.
        /// </summary>
        private PropertyDescription m_PdAllowPrivacyMode;

        #region Public members
        #region Constructors

        public FKBwcPrivacyScenario()
            : base("privacy")
        {
            Triggers =
            [
                new()
                {
                    Keys = [ (int)PerceptKeys.ListenButton, (int)PerceptKeys.PlayButton ],
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 5000,
                    MaxDelay = int.MaxValue, // Pressed for 5+ seconds
                    IsAllowedFunc = () => {
                        m_PdAllowPrivacyMode ??= ServiceManager.GetInstance().GetPropertyDescription("bodycamera.allowprivacymode");
                        // A missing setting counts as allowed.
                        var isAllowedInSettings = m_PdAllowPrivacyMode == null || global::System.Convert.ToBoolean(m_PdAllowPrivacyMode.Value);
                        var privacyIsActive = BodyCam?.IsPrivacyModeEnabled ?? false;

                        // For example, docked with privacy off gives false, and docked with
                        // privacy on gives true. Undocked, with the setting false and privacy off,
                        // also gives false.
                        return (isAllowedInSettings || privacyIsActive) && // either the privacy trigger is allowed or the mode is active
                               (!Docked || privacyIsActive); // not docked or privacy mode is active
                    }
                }
            ];
        }

        #endregion

        public override void Run()
        {
            BodyCam?.OnFKScenario(PerceptFKScenarios.Privacy);
            // If BodyCam reports privacy on, this yields false. Without BodyCam, only
            // m_PrivacyEnable flips, and the next line does nothing.
            m_PrivacyEnable = !(BodyCam?.IsPrivacyModeEnabled ?? m_PrivacyEnable);
            BodyCam?.PrivacyTriggered(m_PrivacyEnable);
            IonLogger.GetInstance().Log(TraceModule.TMIONSRVC, TraceLevel.DEBUGDETAIL, $"Run scenario privacy: {m_PrivacyEnable}");
        }
        #endregion

        public static bool IsAvailable()
            => BoardInfoWrapper.IsBodycam() &&
               BoardInfoWrapper.GetProductId() != BoardInfoProductId.BodyCamNano;
    }
}
