/*
 * Reports the docking mode scenario when, with the unit docked, either of the keys at entries 0
 * and 2 of the key-state list is held alone for at least 5000 ms. CanHandle checks the inherited
 * docked flag first, then the hold time, then whether exactly one key is held or just released.
 * Run only reports the scenario to the body camera, and IsAvailable excludes the X13 variant with
 * illuminator.
 */
using Ion.Framework;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Interfaces;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Utils;
using System.Collections.Generic;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenarioAttribute(Identifier = "dockingmode", AvailableFunc = "IsAvailable")]
    public class FKDockingModeScenario : FunctionKeyScenario
    {
        public FKDockingModeScenario() : base("dockingmode")
        {
            m_Description = new FKScenarioDescription { KeyGroupIds = new List<FKGroup> { new FKGroup(new List<int> { 1 }),
                                                                                         new FKGroup(new List<int> { 3 })},
                                                        MinDelay = 4999, 
                                                        MaxDelay = int.MaxValue };
        }

        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            // Undocked units never match, whatever keys are pressed.
            if (!m_Docked)
                return false;

            if (delay < 5000)
                return false;

            // Either key alone suffices; with both keys pressed, the count of two fails the check
            // below.
            if (fkStates[0].State == FKState.beenpressed || fkStates[2].State == FKState.beenpressed)
            {
                if (FunctionKeyState.KeysBeenPressed == 1)
                    return true;
            }

            // Matching while the key is still held fires at the 5000 ms mark without waiting for
            // release.
            if (fkStates[0].State == FKState.pressed || fkStates[2].State == FKState.pressed)
            {
                if (FunctionKeyState.KeysPressed == 1)
                    return true;
            }

            return false;
        }

        public override void Run(IList<FunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(BCFKScenarios.DockingMode);
        }

        public static bool IsAvailable()
        {
            BoardInfoBoardType type = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Main);
            if (type == BoardInfoBoardType.X13BoardType && BoardInfoWrapper.GetProductId() != BoardInfoProductId.X13WithIlluminator)
                return true;
            return false;
        }
    }
}
