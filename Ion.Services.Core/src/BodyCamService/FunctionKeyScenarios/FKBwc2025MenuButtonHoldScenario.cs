/*
 * Detects a hold of at least 2000 ms on the key at entry 5 of the key-state list and gives haptic
 * feedback once the threshold is crossed. It reports the menu-button-hold scenario only when the
 * key is released. CanHandle both decides the match and, as a side effect, sends the haptic pulse,
 * using m_HapticFeedbackSent so the pulse fires once per hold. The scenario is offered only on X13
 * main boards with major version 3.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Interfaces;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Utils;
using System.Collections.Generic;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenarioAttribute(Identifier = "bwc2025menubuttonhold", AvailableFunc = "IsAvailable")]
    public class FKBwc2025MenuButtonHoldScenario : FunctionKeyScenario
    {
        /// <summary>
        /// True after the haptic pulse for the current hold; cleared whenever CanHandle sees a
        /// delay under 2000 ms.
        /// </summary>
        private bool m_HapticFeedbackSent;

        public FKBwc2025MenuButtonHoldScenario() : base("bwc2025menubuttonhold")
        {
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup> { new FKGroup(new List<int> { 5 }) }, 
                MinDelay = 2000,
                MaxDelay = int.MaxValue
            };

            m_HapticFeedbackSent = false;
        }
        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            if (delay >= 2000)
            {
                if (fkStates[5].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1)
                    return true;

                // While the key is still held past 2000 ms, vibrate once and keep returning false,
                // so the scenario runs only on release.
                if (fkStates[5].State == FKState.pressed && FunctionKeyState.KeysPressed == 1 && !m_HapticFeedbackSent)
                {
                    BodyCam?.SendHapticsFeedback(PredifinedHapticsPattern.ButtonPressed);
                    m_HapticFeedbackSent = true;
                }
            }
            else
            {
                // A delay under 2000 ms marks a new or brief press, re-arming the pulse for the
                // next long hold.
                m_HapticFeedbackSent = false;
            }

            return false;
        }

        public override void Run(IList<FunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(BCFKScenarios.Bwc2025MenuButtonHold);
        }

        public static bool IsAvailable()
        {
            BoardInfoBoardType type = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Main);
            if (type == BoardInfoBoardType.X13BoardType && BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.Main).Major == 3)
                return true;
            return false;
        }
    }
}
