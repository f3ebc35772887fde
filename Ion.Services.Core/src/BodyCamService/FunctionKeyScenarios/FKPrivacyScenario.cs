using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Interfaces;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Utils;
using System;
using System.Collections.Generic;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios
{
    /// <summary>
    /// Registered as "privacy": keys 1 and 3 held together for at least 5 s.
    /// </summary>
    [BodyCamFunctionKeyScenarioAttribute(Identifier = "privacy", AvailableFunc = "IsAvailable")]
    public class FKPrivacyScenario : FunctionKeyScenario
    {
        bool m_PrivacyEnable = false;
        PropertyDescription m_PdAllowPrivacyMode = null;

        public FKPrivacyScenario() : base("privacy")
        {
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup> { new FKGroup(new List<int> { 1, 3 }) },
                MinDelay = 4999,
                MaxDelay = int.MaxValue
            };
        }

        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            // If the allowprivacymode property does not exist, privacy mode defaults to allowed.
            bool privacyModeEnabled = true;
            if (m_PdAllowPrivacyMode == null)
                m_PdAllowPrivacyMode = ServiceManager.GetInstance().GetPropertyDescription("bodycamera.allowprivacymode");
            if (m_PdAllowPrivacyMode != null)
                privacyModeEnabled = Convert.ToBoolean(m_PdAllowPrivacyMode.Value);

            // mr03760506 - Can only enable privacy mode if (allowPrivacyMode pd is enabled && unit is not docked) 
            // or if privacy mode is already enabled (which means having allowPrivacyMode pd enabled && unit docked won't prevent privacy mode from being disabled if it is enabled...)
            if (!privacyModeEnabled)
            {
                // Turning privacy off is always permitted, so these checks block only when privacy
                // is currently off. If BodyCam is null, the comparison is false and nothing is
                // blocked.
                if (BodyCam?.IsPrivacyModeEnabled == false)
                    return false;   // Privacy mode not enabled and allowprivacymode pd is disabled
            }
            else if (m_Docked)
            {
                // Privacy mode not enabled and unit is docked. In this case we can't enable privacy mode if the unit is docked.
                if (BodyCam?.IsPrivacyModeEnabled == false)
                    return false;
            }

            // The timing check comes after the permission checks, but both must pass.
            if (delay < 5000)
                return false;

            if (fkStates[0].State == FKState.beenpressed && fkStates[2].State == FKState.beenpressed &&
                FunctionKeyState.KeysBeenPressed == 2)
                return true;

            // During the hold, this matches when both keys are down and two keys are pressed in
            // total.
            if ((fkStates[0].State == FKState.pressed && fkStates[2].State == FKState.pressed) &&
                FunctionKeyState.KeysPressed == 2)
                return true;
            return false;
        }

        public override void Run(IList<FunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(BCFKScenarios.Privacy);
            // The local flag is toggled from the current BodyCam state, falling back to the last
            // local value when BodyCam is unavailable.
            m_PrivacyEnable = !(BodyCam?.IsPrivacyModeEnabled ?? m_PrivacyEnable);
            BodyCam?.PrivacyTriggered(m_PrivacyEnable);
            IonLogger.GetInstance().Log(TraceModule.BodyCam, TraceLevel.Info, string.Format("Run scenario privacy: {0}", m_PrivacyEnable));   
        }

        public static bool IsAvailable()
        {
            BoardInfoBoardType type = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Main);
            // Only X13 boards without the illuminator product id.
            if (type == BoardInfoBoardType.X13BoardType && BoardInfoWrapper.GetProductId() != BoardInfoProductId.X13WithIlluminator)
                return true;
            return false;
        }
    }
}
