/*
 * Function-key scenario that switches the body camera into battery transport mode when keys 1 and
 * 4 of the description, checked as list indices 0 and 3, are held together for at least 5000 ms.
 * CanHandle accepts two cases: both keys still pressed with exactly two keys having been pressed,
 * or both keys released with a KeysPressed count of 2. Run reports the BatteryTransportButtons
 * scenario and then turns the mode on. The static IsAvailable, named in the attribute, limits the
 * scenario to Gate3SK6UL main boards.
 */
using System.Collections.Generic;
using Ion.Framework;
using Ion.Services.Core.Common;
using Ion.Services.Core.PerceptServices.FunctionKeyScenarios.Utils;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    /// <summary>
    /// Scenario for 
    /// Battery transport mode
    /// </summary>
    [BodyCamFunctionKeyScenarioAttribute(Identifier = "batterytransport", AvailableFunc = "IsAvailable")]
    public class FKBatteryTransporttScenario : FunctionKeyScenario
    {
        public FKBatteryTransporttScenario() : base("batterytransport")
        {
            // The description's window starts at 4999, while CanHandle requires delay >= 5000, so
            // CanHandle is the tighter bound.
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup>
                {
                    new FKGroup(new List<int>{ 1, 4 })
                },
                MinDelay = 4999,
                MaxDelay = int.MaxValue
            };
        }

        public override bool CanHandle(IList<IFunctionKeyState> fkStates, double delay)
        {
            if (delay >= 5000)
            {
                // Example: delay 5200, fkStates[0] and fkStates[3] Pressed and KeysBeenPressed 2
                // returns true here. The else branch covers the same pair after both are up,
                // counted through KeysPressed.
                if (fkStates[0].State == FKState.Pressed &&
                    fkStates[3].State == FKState.Pressed &&
                    FunctionKeyState.KeysBeenPressed == 2)
                {
                    return true;
                }
                else if (fkStates[0].State == FKState.NotPressed &&
                         fkStates[3].State == FKState.NotPressed &&
                         FunctionKeyState.KeysPressed == 2)
                {
                    return true;
                }
            }

            return false;
        }

        public override void Run(IList<IFunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(PerceptFKScenarios.BatteryTransportButtons);
            BodyCam?.BatteryTransportModeOn();
        }

        /// <summary>
        /// Method to found out, this scenario available or not
        /// </summary>
        /// <returns></returns>
        public static bool IsAvailable()
        {
            // Offered on any Gate3SK6UL board, IxvonoS400 included.
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.MainBoard);
            if (boardType == BoardInfoBoardType.BoardTypeGate3SK6UL)
                return true;

            return false;
        }
    }
}
