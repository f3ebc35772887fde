/*
 * Maps a short press of the Fwd key alone on the 2025 body camera to the select-button-pressed
 * event sent to BodyCam. A hold of 2000 ms or more falls outside this window and belongs to the
 * select hold scenario.
 */
using Ion.Framework;
using Ion.Services.Core.Common;
using Ion.Services.Core.Common.FunctionKeyScenario;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenario(AvailableFunc = nameof(FKBwc2025SelectButtonPressedScenario.IsAvailable))]
    public class FKBwc2025SelectButtonPressedScenario : FunctionKeyScenario
    {
        public FKBwc2025SelectButtonPressedScenario()
            : base("bwc2025selectbuttonpressed")
        {
            // If another key goes down during the press, the single-key match fails and the start
            // time is reset.
            Triggers =
            [
                new()
                {
                    // Fwd alone, released within 2 s. No allow condition.
                    Keys = [ (int)PerceptKeys2025.Fwd ],
                    MatchType = FKKeyMatchType.AnySinglePress,
                    MinDelay = 0,
                    MaxDelay = 2000,
                },
            ];
        }

        public override void Run()
        {
            BodyCam?.OnFKScenario(PerceptFKScenarios.Bwc2025SelectButtonPressed);
        }

        public static bool IsAvailable() => BoardInfoWrapper.IsBodycam2025();
    }
}
