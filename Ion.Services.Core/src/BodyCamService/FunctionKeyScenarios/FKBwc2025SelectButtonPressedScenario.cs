/*
 * Reports the select-button-pressed scenario for a short press of the key at entry 2 of the
 * key-state list. Only a release under 2000 ms with exactly one key released matches, so holding
 * the key longer or pressing another key with it yields nothing here. Run forwards the scenario to
 * the body camera, and IsAvailable limits it to X13 main boards of major version 3.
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
    [BodyCamFunctionKeyScenarioAttribute(Identifier = "bwc2025selectbuttonpressed", AvailableFunc = "IsAvailable")]
    public class FKBwc2025SelectButtonPressedScenario : FunctionKeyScenario
    {
        public FKBwc2025SelectButtonPressedScenario() : base("bwc2025selectbuttonpressed")
        {
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup> { new FKGroup(new List<int> { 2 }) }, 
                MinDelay = 0,
                MaxDelay = 1999
            };
        }
        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            // Only beenpressed is checked, never pressed, so nothing fires while the key is still
            // down.
            if (delay < 2000 && fkStates[2].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1)
                return true;
            return false;
        }

        public override void Run(IList<FunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(BCFKScenarios.Bwc2025SelectButtonPressed);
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
