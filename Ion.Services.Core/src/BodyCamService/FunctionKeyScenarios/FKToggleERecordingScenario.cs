/*
 * Toggles event recording on SAW units with X21 main boards of major version below 3 when the key
 * at entry 5 of the key-state list is pressed briefly on its own. CanHandle matches only a release
 * under 3000 ms with exactly one key released. Run just reports the toggle to the body camera.
 */
using Ion.Framework;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Interfaces;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Utils;
using System.Collections.Generic;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenarioAttribute(Identifier = "toggleerecording", AvailableFunc = "IsAvailable")]
    public class FKToggleERecordingScenario : FunctionKeyScenario
    {
        public FKToggleERecordingScenario() : base("toggleerecording")
        {
            m_Description = new FKScenarioDescription { KeyGroupIds = new List<FKGroup> { }, 
                                                        MinDelay = 0, MaxDelay = int.MaxValue };
        }

        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            if (delay < 3000)
            {
                int index = 5;
                // A still-held key or a release together with another key does not match.
                if (fkStates[index].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1)
                    return true;
            }

            return false;
        }

        public override void Run(IList<FunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(BCFKScenarios.ToggleEventRecording);
        }

        public static bool IsAvailable()
        {
            BoardInfoBoardType type = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Main);
            // The version bound is strict, so from major version 3 onward this scenario is not
            // offered.
            if (type == BoardInfoBoardType.X21BoardType && BoardInfoWrapper.GetOemId() == BoardInfoOemId.SAW &&
                BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.Main).Major < 3)
                return true;
            return false;
        }
    }
}
