/*
 * Takes a snapshot on a short press, under 3000 ms, of the key at index 1 or 3 (ids 2 and 4)
 * alone, while undocked and outside privacy mode. Run notifies the camera and sends a snapshot
 * record request with fixed name and source strings.
 */
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Extension;
using Ion.Framework.Logging;

namespace Ion.Services.Core
{
    [BodyCamFunctionKeyScenarioAttribute(
         Identifier = "snapshot",
         AvailableFunc = "IsAvailable"
    )]
    public class FKSnapshotScenario : FunctionKeyScenario
    {
        public FKSnapshotScenario()
            : base("snapshot")
        {
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup>()
                {
                    new FKGroup(new List<int>() {2}),
                    new FKGroup(new List<int>() {4}),
                },

                MinDelay = 0,
                MaxDelay = 2999
            };
        }

        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            if (BodyCam?.IsPrivacyModeEnabled == true)
            {
                return false;
            }

            if (delay < 3000)
            {
                // Requiring exactly one counted key keeps this apart from the flashlight scenario,
                // which needs both keys together with a count of two.
                if ((fkStates[1].State == FKState.beenpressed || fkStates[3].State == FKState.beenpressed) &&
                    FunctionKeyState.KeysBeenPressed == 1 && m_Docked == false)
                {
                    return true;
                }
            }

            return false;
        }

        public override void Run(IList<FunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(BCFKScenarios.Snapshot);
            // Both string arguments are fixed, so every snapshot from these keys is sent the same
            // way.
            BodyCam?.SendRecordSnapshot("snapshot", "BCFunctionKey/Snapshot");
        }

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.GetBoardType(BoardInfoBoard.BoardInfoBoardMainboard) == BoardInfoBoardType.BoardInfoBoardTypeAla && BoardInfoWrapper.GetProductId() != BoardInfoProductId.BoardInfoProductIdAxon3;
        }
    }
}
