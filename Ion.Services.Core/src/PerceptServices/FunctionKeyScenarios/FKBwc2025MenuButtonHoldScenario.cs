/*
 * Maps a hold of the Back key alone on the 2025 body camera to the menu-button-hold event sent to
 * BodyCam. Its window starts at 2000 ms, which is where the menu-button-pressed window ends,
 * because that window's 2000 ms limit is exclusive. So the two duration windows never overlap.
 */
using Ion.Framework;
using Ion.Services.Core.Common;
using Ion.Services.Core.Common.FunctionKeyScenario;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenario(AvailableFunc = nameof(FKBwc2025MenuButtonHoldScenario.IsAvailable))]
    public class FKBwc2025MenuButtonHoldScenario : FunctionKeyScenario
    {
        public FKBwc2025MenuButtonHoldScenario()
            : base("bwc2025menubuttonhold")
        {
            Triggers =
            [
                new()
                {
                    // Fires once the 2 s hold is reached, with instant haptic feedback, rather
                    // than waiting for release.
                    Keys = [ (int)PerceptKeys2025.Back ],
                    MatchType = FKKeyMatchType.AnySinglePress,
                    MinDelay = 2000,
                    MaxDelay = int.MaxValue,
                    HapticMode = FKHapticTriggerMode.OnRun,
                    TriggerMode =  FKTriggerRunMode.Instantaneous
                },
            ];
        }

        public override void Run()
        {
            // With no BodyCam, the null-conditional call makes Run do nothing.
            BodyCam?.OnFKScenario(PerceptFKScenarios.Bwc2025MenuButtonHold);
        }

        public static bool IsAvailable() => BoardInfoWrapper.IsBodycam2025();
    }
}
