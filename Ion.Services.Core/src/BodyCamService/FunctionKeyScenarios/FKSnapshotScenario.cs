/*
 * Takes a snapshot when a single key at index 1 or 3 is pressed for under 3000 while the device is
 * undocked and privacy mode is off. Run first reports the Snapshot scenario to the BodyCam service
 * and then sends the record-snapshot request. IsAvailable allows the scenario only on IONX
 * internal boards whose product is not BUTTERFLY and whose major board version is below 3.
 */
using Ion.Framework;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Utils;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenario(Identifier = "snapshot", AvailableFunc = "IsAvailable")]
    public class FKSnapshotScenario : FunctionKeyScenario
    {
        public FKSnapshotScenario()
            : base("snapshot")
        {
            // Two separate groups, {2} and {4}, let either key trigger on its own, unlike the
            // single combined group used by the chord scenarios.
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new System.Collections.Generic.List<FKGroup>
                {
                    new FKGroup(new System.Collections.Generic.List<int>{2}),
                    new FKGroup(new System.Collections.Generic.List<int>{4}),
                },
                MinDelay = 0,
                MaxDelay = 2999
            };
        }

        public override bool CanHandle(System.Collections.Generic.IList<FunctionKeyState> fkStates, double delay)
        {
            if (BodyCam?.IsPrivacyModeEnabled == true)
            {
                return false;
            }
            if (delay < 3000)
            {
                // KeysBeenPressed must equal 1, so pressing both keys together does not take a
                // snapshot.
                if (fkStates[1].State == FKState.beenpressed || fkStates[3].State == FKState.beenpressed)
                {
                    if (FunctionKeyState.KeysBeenPressed == 1 && !m_Docked)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public override void Run(System.Collections.Generic.IList<FunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(BCFKScenarios.Snapshot);
            BodyCam?.SendRecordSnapshot("snapshot", "BCFunctionKey/Snapshot");
        }

        public static bool IsAvailable()
        {
            if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.INTERNAL) == BoardInfoBoardType.BOARD_IONX)
            {
                if (BoardInfoWrapper.GetProductId() != BoardInfoProductId.BUTTERFLY)
                {
                    return BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.INTERNAL).Major < 3;
                }
            }
            return false;
        }
    }
}
