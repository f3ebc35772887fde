/*
 * Function-key scenario that toggles privacy mode when keys 1 and 3 (indices 0 and 2) are held
 * together for at least 5000 ms. CanHandle first gates on the bodycamera.allowprivacymode property
 * and on docking. When privacy is disallowed, or the camera is docked, the scenario is refused
 * while BodyCam reports privacy off, so it can only be used to leave privacy mode. Run flips the
 * state, keeps the result in m_PrivacyEnable and passes it to PrivacyTriggered. IsAvailable
 * requires a Gate3SK6UL board that is not an IxvonoS400.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;
using Ion.Services.Core.PerceptServices.FunctionKeyScenarios.Utils;
using System;
using System.Collections.Generic;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    /// <summary>
    /// Scenario for 
    /// Privacy mode
    /// </summary>
    [BodyCamFunctionKeyScenarioAttribute(Identifier = "privacy", AvailableFunc = "IsAvailable")]
    public class FKPrivacyScenario : FunctionKeyScenario
    {
        private bool m_PrivacyEnable;
        private PropertyDescription m_PdAllowPrivacyMode;

        public FKPrivacyScenario() : base("privacy")
        {
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup>
                {
                    new FKGroup(new List<int>{ 1, 3 })
                },
                MinDelay = 4999,
                MaxDelay = int.MaxValue
            };
        }
        
        public override bool CanHandle(IList<IFunctionKeyState> fkStates, double delay)
        {
            // Starts true, so a property that cannot be found leaves privacy switching allowed.
            // The lookup is retried on each call while it returns null.
            bool allowPrivacy = true;
            if (m_PdAllowPrivacyMode == null)
                m_PdAllowPrivacyMode = ServiceManager.GetInstance().GetPropertyDescription("bodycamera.allowprivacymode");

            if (m_PdAllowPrivacyMode != null)
            {
                allowPrivacy = Convert.ToBoolean(m_PdAllowPrivacyMode.Value);
            }

            if (!allowPrivacy)
            {
                // IsPrivacyModeEnabled == false is false when BodyCam is null, so a null BodyCam
                // does not block here; only a BodyCam that reports privacy off does.
                if (BodyCam?.IsPrivacyModeEnabled == false)
                {
                    return false;
                }
            }
            else if (m_Docked)
            {
                // The docked rule is checked only when privacy is allowed. With privacy
                // disallowed, the branch above already refuses in the same case.
                if (BodyCam?.IsPrivacyModeEnabled == false)
                {
                    return false;
                }
            }

            if (delay >= 5000)
            {
                if (fkStates[0].State == FKState.Pressed &&
                    fkStates[2].State == FKState.Pressed &&
                    FunctionKeyState.KeysBeenPressed == 2)
                {
                    return true;
                }
                else if (fkStates[0].State == FKState.NotPressed ||
                         fkStates[2].State == FKState.NotPressed)
                {
                    // Either key being up satisfies the enclosing condition, so this branch rests
                    // on KeysPressed being 2.
                    if (FunctionKeyState.KeysPressed == 2)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public override void Run(IList<IFunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(PerceptFKScenarios.Privacy);
            // The local flag is toggled from the current BodyCam state, falling back to the last
            // local value when BodyCam is unavailable.
            m_PrivacyEnable = !(BodyCam?.IsPrivacyModeEnabled ?? m_PrivacyEnable);
            // PrivacyTriggered receives the new target state, not the state before the toggle.
            BodyCam?.PrivacyTriggered(m_PrivacyEnable);

            IonLogger.GetInstance().Log(TraceModule.kTraceFunctionKey, TraceLevel.kTraceInfo,
                $"Run scenario privacy: {m_PrivacyEnable}");
		}
        /// <summary>
        /// Method to found out, this scenario available or not
        /// </summary>
        /// <returns></returns>
        public static bool IsAvailable()
        {
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.MainBoard);
            if (boardType == BoardInfoBoardType.BoardTypeGate3SK6UL && BoardInfoWrapper.GetProductId() != BoardInfoProductId.IxvonoS400)
                return true;

            return false;
        }
    }
}
