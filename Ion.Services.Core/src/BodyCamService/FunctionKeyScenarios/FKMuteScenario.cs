/*
 * Toggles audio mute on a short single press of one key on SAW units with X21 main boards.
 * CanHandle picks which key-state entry to watch from the board version. It matches only a release
 * under 3000 ms with exactly one key released, and Run only reports the toggle to the body camera.
 */
using Ion.Framework;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Interfaces;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Utils;
using System.Collections.Generic;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenarioAttribute(Identifier = "muteaudio", AvailableFunc = "IsAvailable")]
    public class FKMuteScenario : FunctionKeyScenario
    {
        public FKMuteScenario():base("muteaudio")
        {
            m_Description = new FKScenarioDescription { KeyGroupIds = new List<FKGroup> { }, 
                                                        MinDelay = 0, MaxDelay = int.MaxValue };
        }

        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            if (delay < 3000)
            {
                // Entry 3 is the default; X21 boards of major version 3 or higher use entry 2
                // instead, so version 4 watches entry 2 and version 2 watches entry 3.
                int index = 3;
                if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.Main) == BoardInfoBoardType.X21BoardType)
                {
                    if (BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.Main).Major >= 3)
                        index = 2;
                    else
                        index = 3;
                }

                // Only releases count; holding the key does nothing.
                if (fkStates[index].State == FKState.beenpressed && FunctionKeyState.KeysBeenPressed == 1)
                    return true;
            }

            return false;
        }

        public override void Run(IList<FunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(BCFKScenarios.ToggleMuteAudio);
        }

        public static bool IsAvailable()
        {
            BoardInfoBoardType type = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Main);
            if (type == BoardInfoBoardType.X21BoardType && BoardInfoWrapper.GetOemId() == BoardInfoOemId.SAW)
                return true;
            return false;
        }
    }
}
