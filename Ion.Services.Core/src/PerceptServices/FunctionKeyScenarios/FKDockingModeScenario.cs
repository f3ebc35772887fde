/*
 * Function-key scenario that reports a docking-mode action when key 1 or key 3 (indices 0 and 2)
 * is held for at least 5000 ms while the camera is docked. CanHandle refuses everything while
 * m_Docked is false. Otherwise it accepts a single held key (KeysBeenPressed 1) or a state with
 * KeysPressed 1. Run only forwards DockingModeDocking to BodyCam. IsAvailable restricts the
 * scenario to Gate3SK6UL boards that are not the IxvonoS400 product.
 */
using Ion.Framework;
using Ion.Services.Core.Common;
using System.Collections.Generic;
using Ion.Services.Core.PerceptServices.FunctionKeyScenarios.Utils;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    /// <summary>
    /// Scenario for 
    /// Docking mode
    /// </summary>
    [BodyCamFunctionKeyScenarioAttribute(Identifier = "dockingmode", AvailableFunc = "IsAvailable")]
    public class FKDockingModeScenario : FunctionKeyScenario
    {
        public FKDockingModeScenario() : base("dockingmode")
        {
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup>
                {
                    new FKGroup(new List<int>{ 1 }),
                    new FKGroup(new List<int>{ 3 })
                },
                MinDelay = 4999,
                MaxDelay = int.MaxValue
            };
        }
        
        public override bool CanHandle(IList<IFunctionKeyState> fkStates, double delay)
        {
            if (!m_Docked)
                return false;

            if (delay >= 5000)
            {
                // The two states are joined with ||, so either key pressed is enough. The
                // KeysBeenPressed == 1 check is what keeps a two-key combination out.
                if (fkStates[0].State == FKState.Pressed ||
                    fkStates[2].State == FKState.Pressed)
                {
                    if (FunctionKeyState.KeysBeenPressed == 1)
                    {
                        return true;
                    }
                }

                // This condition holds whenever either key is up, which includes the moment the
                // other one is still held. In practice, the KeysPressed == 1 count decides this
                // branch.
                if (fkStates[0].State == FKState.NotPressed ||
                    fkStates[2].State == FKState.NotPressed)
                {
                    if (FunctionKeyState.KeysPressed == 1)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public override void Run(IList<IFunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(PerceptFKScenarios.DockingModeDocking);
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
