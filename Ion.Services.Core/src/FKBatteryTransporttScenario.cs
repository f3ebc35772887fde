/*
 * Claims a long press of the first and fourth function keys together and switches the body camera
 * into battery transport mode. The key group lists ids 1 and 4, while CanHandle checks fkStates[0]
 * and fkStates[3], one less than each id. The shared counters on FunctionKeyState make sure no
 * other key takes part.
 */
using System.Collections.Generic;
using Ion.Framework;

namespace Ion.Services.Core
{
    [BodyCamFunctionKeyScenarioAttribute(
         Identifier = "batterytransport",
         AvailableFunc = "IsAvailable"
    )]
    public class FKBatteryTransporttScenario : FunctionKeyScenario
    {
        public FKBatteryTransporttScenario()
            : base("batterytransport")
        {
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup>()
                {
                    new FKGroup(new List<int>() { 1, 4 })
                },

                MinDelay = 4999,
                MaxDelay = int.MaxValue
            };
        }

        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            // The description allows 4999 ms, but this check needs at least 5000 ms, so a hold of
            // 4999.5 ms is declined.
            if (delay >= 5000)
            {
                if (fkStates[0].State == FKState.beenpressed &&
                    fkStates[3].State == FKState.beenpressed &&
                    FunctionKeyState.KeysBeenPressed == 2)
                {
                    return true;
                }

                // The held form matches before release, so the scenario can fire while both keys
                // are still down.
                if (fkStates[0].State == FKState.pressed && fkStates[3].State == FKState.pressed &&
                    FunctionKeyState.KeysPressed == 2)
                {
                    return true;
                }
            }

            return false;
        }

        public override void Run(IList<FunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(BCFKScenarios.BatteryTransport);
            BodyCam?.BatteryTransportModeOn();
        }

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.GetBoardType(BoardInfoBoard.BoardInfoBoardMainboard) == BoardInfoBoardType.BoardInfoBoardTypeAla;
        }
    }
}
