/*
 * Defines the function-key scenario that reports the ApnQrCode action to the BodyCam service when
 * keys 2 and 4 are held together past 5000. CanHandle refuses while privacy mode is on. Run
 * forwards the scenario to the BodyCam service. The static IsAvailable limits the scenario to
 * BOARD_IONX internal boards.
 */
using Ion.Framework;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Utils;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios
{
    /// <summary>
    /// AvailableFunc names the static IsAvailable method as a string, so the two must stay in step.
    /// </summary>
    [BodyCamFunctionKeyScenario(Identifier = "apnqrreader", AvailableFunc = "IsAvailable")]
    public class FKEventApnQrCode : FunctionKeyScenario
    {
        public FKEventApnQrCode()
            : base("apnqrreader")
        {
            // The description lists keys 2 and 4, while CanHandle reads fkStates[1] and
            // fkStates[3]; MinDelay 4999 sits just below the 5000 that CanHandle requires.
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new System.Collections.Generic.List<FKGroup>
                {
                    new FKGroup(new System.Collections.Generic.List<int>{2,4}),
                },
                MinDelay = 4999,
                MaxDelay = int.MaxValue
            };
        }

        public override bool CanHandle(System.Collections.Generic.IList<FunctionKeyState> fkStates, double delay)
        {
            if (BodyCam?.IsPrivacyModeEnabled == true)
            {
                return false;
            }
            if (delay > 5000)
            {
                // Both keys have been pressed and the shared static count is exactly two, so a
                // third key joining the chord prevents a match.
                if ((fkStates[1].State == FKState.beenpressed && fkStates[3].State == FKState.beenpressed)
                    && FunctionKeyState.KeysBeenPressed == 2)
                {
                    return true;
                }
                else if ((fkStates[1].State == FKState.pressed && fkStates[3].State == FKState.pressed)
                    && FunctionKeyState.KeysPressed == 2)
                {
                    return true;
                }
            }
            return false;
        }

        public override void Run(System.Collections.Generic.IList<FunctionKeyState> fkStates)
        {
            BodyCam?.OnFKScenario(BCFKScenarios.ApnQrCode);
        }

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.GetBoardType(
                BoardInfoBoard.INTERNAL) == BoardInfoBoardType.BOARD_IONX;
        }
    }
}
