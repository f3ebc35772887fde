/*
 * Maps a short press of the Back key alone on the 2025 body camera to the menu-button-pressed
 * event sent to BodyCam. Because MaxDelay is exclusive, the valid window is 0 to 1999 ms, and it
 * ends where the hold scenario's window begins.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;
using Ion.Services.Core.Common.FunctionKeyScenario;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenario(AvailableFunc = nameof(FKBwc2025MenuButtonPressedScenario.IsAvailable))]
    public class FKBwc2025MenuButtonPressedScenario : FunctionKeyScenario
    {
        public FKBwc2025MenuButtonPressedScenario()
            : base("bwc2025menubuttonpressed")
        {
            Triggers =
            [
                new()
                {
                    // Back alone, released within 2 s. No allow condition.
                    Keys = [ (int)PerceptKeys2025.Back ],
                    MatchType = FKKeyMatchType.AnySinglePress,
                    MinDelay = 0,
                    MaxDelay = 2000,
                },
            ];
        }

        public override void Run()
        {
            BodyCam?.OnFKScenario(PerceptFKScenarios.Bwc2025MenuButtonPressed);
        }

        /// <summary>
        /// Uses the same board check as the hold scenario, so the two are available together or not
        /// at all.
        /// </summary>
        public static bool IsAvailable() => BoardInfoWrapper.IsBodycam2025();
    }
}
