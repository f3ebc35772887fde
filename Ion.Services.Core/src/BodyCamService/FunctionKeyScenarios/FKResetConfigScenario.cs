/*
 * Requests a configuration reset from the BodyCam service when the keys at indexes 0 to 3 are all
 * pressed together for at least 5000 while the device is undocked. It accepts either the released
 * state, with all four keys been-pressed and a shared been-pressed count of exactly four, or the
 * still-held state, with all four pressed and exactly four counted as pressed. Only BOARD_IONX
 * internal boards report the scenario as available.
 */
using Ion.Framework;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Utils;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenario(Identifier = "resetconfig", AvailableFunc = "IsAvailable")]
    public class FKResetConfigScenario : FunctionKeyScenario
    {
        public FKResetConfigScenario()
            : base("resetconfig")
        {
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new System.Collections.Generic.List<FKGroup>
                {
                    new FKGroup(new System.Collections.Generic.List<int>{1, 2, 3, 4}),
                },
                MinDelay = 5000,
                MaxDelay = int.MaxValue
            };
        }

        public override bool CanHandle(System.Collections.Generic.IList<FunctionKeyState> fkStates, double delay)
        {
            // The delay is compared inclusively against 5000, which matches MinDelay. m_Docked
            // blocks both branches, so a docked device never resets through its keys.
            if (delay >= 5000)
            {
                // Requiring a count of exactly four rules out a match while a fifth key is also
                // involved.
                if (fkStates[0].State == FKState.beenpressed
                    && fkStates[1].State == FKState.beenpressed
                    && fkStates[2].State == FKState.beenpressed
                    && fkStates[3].State == FKState.beenpressed
                    && FunctionKeyState.KeysBeenPressed == 4 && !m_Docked)
                {
                    return true;
                }
                else if (fkStates[0].State == FKState.pressed
                    && fkStates[1].State == FKState.pressed
                    && fkStates[2].State == FKState.pressed
                    && fkStates[3].State == FKState.pressed
                    && FunctionKeyState.KeysPressed == 4 && !m_Docked)
                {
                    return true;
                }
            }
            return false;
        }

        public override void Run(System.Collections.Generic.IList<FunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(BCFKScenarios.ResetConfig);
        }

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.GetBoardType(BoardInfoBoard.INTERNAL) == BoardInfoBoardType.BOARD_IONX;
        }
    }
}
