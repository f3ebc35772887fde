/*
 * Recognises a long press of the two keys at entries 0 and 3 of the key-state list and switches
 * the body camera into battery transport mode. CanHandle accepts the pair once it has lasted at
 * least 5000 ms, whether still held or just released, and Run then reports the scenario and turns
 * the mode on.
 */
using Ion.Framework;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Interfaces;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Utils;
using System.Collections.Generic;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenarioAttribute(Identifier = "batterytransport", AvailableFunc = "IsAvailable")]
    public class FKBatteryTransporttScenario : FunctionKeyScenario
    {
        public FKBatteryTransporttScenario() : base("batterytransport")
        {
            m_Description = new FKScenarioDescription { KeyGroupIds = new List<FKGroup> { new FKGroup(new List<int> { 1, 4 }) }, 
                                                        MinDelay = 4999, MaxDelay = int.MaxValue };
        }
        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            // Holds shorter than 5000 ms are declined, and exactly 5000 ms passes.
            if (delay < 5000)
                return false;

            // Released case: both entries report beenpressed and the shared static count shows
            // exactly two keys released, so a third key in the gesture makes it fail.
            if (fkStates[0].State == FKState.beenpressed && fkStates[3].State == FKState.beenpressed &&
                FunctionKeyState.KeysBeenPressed == 2)
                return true;

            // Held case: matching while both keys are still down lets the mode engage without
            // waiting for release.
            if (fkStates[0].State == FKState.pressed && fkStates[3].State == FKState.pressed &&
                FunctionKeyState.KeysPressed == 2)
                return true;

            return false;
        }

        public override void Run(IList<FunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(BCFKScenarios.BatteryTransport);
            BodyCam?.BatteryTransportModeOn();
        }

        public static bool IsAvailable()
        {
            BoardInfoBoardType type = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Main);
            if (type == BoardInfoBoardType.X13BoardType)
                return true;

            return false;
        }
    }
}
