/*
 * Function-key scenario that requests a snapshot when key 2 or key 4 (indices 1 and 3) is pressed
 * alone for under 3000 ms, while undocked and out of privacy mode. Run reports the Snapshot
 * scenario and then calls SendRecordSnapshot with fixed arguments. IsAvailable requires a
 * Gate3SK6UL board that is not an IxvonoS400 and whose main board major version is below 3.
 * FKEventRecordingScenario, by contrast, excludes only major version 3.
 */
using Ion.Framework;
using Ion.Services.Core.Common;
using System.Collections.Generic;
using Ion.Services.Core.PerceptServices.FunctionKeyScenarios.Utils;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    /// <summary>
    /// Scenario for taking an SnapShot
    /// </summary>
    [BodyCamFunctionKeyScenarioAttribute(Identifier = "snapshot", AvailableFunc = "IsAvailable")]
    public class FKSnapshotScenario : FunctionKeyScenario
    {
        public FKSnapshotScenario() : base("snapshot")
        {
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup> { new FKGroup(new List<int> { 2 }), new FKGroup(new List<int> { 4 }) },
                MinDelay = 0,
                MaxDelay = 2999
            };
        }

        public override bool CanHandle(IList<IFunctionKeyState> fkStates, double delay)
        {
            if (BodyCam?.IsPrivacyModeEnabled ?? false)
                return false;
            
            if (delay < 3000)
            {
                // Either key qualifies. KeysBeenPressed == 1 rules out both together, which is the
                // combination FKFlashlightScenario matches with a count of 2.
                if (fkStates[1].State == FKState.Pressed ||
                    fkStates[3].State == FKState.Pressed)
                {
                    if (FunctionKeyState.KeysBeenPressed == 1 && !m_Docked)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public override void Run(IList<IFunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(PerceptFKScenarios.Snapshot);
            BodyCam?.SendRecordSnapshot("snapshot", "BCFunctionKey/Snapshot");
        }

        /// <summary>
        /// Method to found out, this scenario available or not
        /// </summary>
        /// <returns></returns>
        public static bool IsAvailable()
        {
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.MainBoard);

            // Needs a Gate3SK6UL board that is not a IxvonoS400, with main board major version
            // below 3.
            if (boardType == BoardInfoBoardType.BoardTypeGate3SK6UL && BoardInfoWrapper.GetProductId() != BoardInfoProductId.IxvonoS400)
            {
                BoardInfoBoardVersion boardVersion = BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.MainBoard);
                if (boardVersion.Major < 3)
                    return true;
            }

            return false;
        }
    }
}
