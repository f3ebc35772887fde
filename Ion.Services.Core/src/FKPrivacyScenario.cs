/*
 * Toggles privacy mode when the keys at indexes 0 and 2 (ids 1 and 3) are held together for at
 * least 5000 ms, released or still held, with exactly two keys counted. The
 * bodycamera.allowprivacymode property and docking limit this to switching privacy off. When
 * privacy is not allowed, or the camera is docked, the scenario only matches while privacy is
 * already on. Run works out the new state, tells the camera and logs it.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Extension;
using Ion.Framework.Logging;
using Ion.Framework.Service;

namespace Ion.Services.Core
{
    [BodyCamFunctionKeyScenarioAttribute(
         Identifier = "privacy",
         AvailableFunc = "IsAvailable"
    )]
    public class FKPrivacyScenario : FunctionKeyScenario
    {
        public FKPrivacyScenario()
            : base("privacy")
        {
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup>()
                {
                    new FKGroup(new List<int>() { 1, 3 })
                },

                MinDelay = 4999,
                MaxDelay = int.MaxValue
            };
        }

        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            var allowPerivacy = true;
            // Looked up on the first call, and again on each call while the property is missing. A
            // missing property counts as allowed.
            if (m_PdAllowPrivacyMode == null)
            {
                m_PdAllowPrivacyMode = ServiceManager.GetInstance().GetPropertyDescription("bodycamera.allowprivacymode");
            }

            if (m_PdAllowPrivacyMode != null)
            {
                allowPerivacy = Convert.ToBoolean(m_PdAllowPrivacyMode.Value);
            }

            if (allowPerivacy == false)
            {
                // With no body camera service the comparison is null == false, which is false. The
                // check then does not decline, and the delay test decides.
                if (BodyCam?.IsPrivacyModeEnabled == false)
                {
                    return false;
                }
            }
            else
            {
                if(m_Docked == true)
                {
                    if(BodyCam?.IsPrivacyModeEnabled == false)
                    {
                        return false;
                    }

                }
            }

            if (delay >= 5000)
            {
                if (fkStates[0].State == FKState.beenpressed && fkStates[2].State == FKState.beenpressed &&
                    FunctionKeyState.KeysBeenPressed == 2)
                {
                    return true;
                }

                // Like the release check, the held form needs both keys and exactly two keys
                // pressed in total.
                if (fkStates[0].State == FKState.pressed && fkStates[2].State == FKState.pressed)
                {
                    if (FunctionKeyState.KeysPressed == 2)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public override void Run(IList<FunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(BCFKScenarios.Privacy);
            // The flag is set from the camera's current state when available, otherwise the local
            // flag is flipped.
            m_PrivacyEnable = !(BodyCam?.IsPrivacyModeEnabled ?? m_PrivacyEnable);
            BodyCam?.PrivacyTriggered(m_PrivacyEnable);

            IonLogger.GetInstance().Log(TraceModule.TraceModuleServices, TraceLevel.TraceLevelInfo, 
                $"Run scenario privacy: {m_PrivacyEnable}");
        }

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.GetBoardType(BoardInfoBoard.BoardInfoBoardMainboard) == BoardInfoBoardType.BoardInfoBoardTypeAla && BoardInfoWrapper.GetProductId() != BoardInfoProductId.BoardInfoProductIdAxon3;
        }

        /// <summary>
        /// Only used when there is no body camera service; otherwise it is overwritten from the
        /// camera state on each Run. Example: the camera reports privacy on, so the flag becomes
        /// false and PrivacyTriggered(false) is sent.
        /// </summary>
        private bool m_PrivacyEnable = false;

        private PropertyDescription m_PdAllowPrivacyMode;
    }
}
