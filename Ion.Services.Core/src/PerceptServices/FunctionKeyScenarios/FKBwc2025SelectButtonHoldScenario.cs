/*
 * Defines a function-key scenario that is offered only where BoardInfoWrapper.IsBodycam2025()
 * holds. It fires when Fwd is the only key involved and has been pressed for at least 2000 ms,
 * with no upper limit, and running it only reports Bwc2025SelectButtonHold to the body-camera
 * service.
 */
using Ion.Framework;
using Ion.Services.Core.Common;
using Ion.Services.Core.Common.FunctionKeyScenario;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenario(AvailableFunc = nameof(FKBwc2025SelectButtonHoldScenario.IsAvailable))]
    public class FKBwc2025SelectButtonHoldScenario : FunctionKeyScenario
    {
        public FKBwc2025SelectButtonHoldScenario()
        : base("bwc2025selectbuttonhold")
        {
            Triggers =
            [
                new()
                {
                    Keys = [ (int)PerceptKeys2025.Fwd ],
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
            // If the body-camera service cannot be resolved, BodyCam is null and the run does
            // nothing.
            BodyCam?.OnFKScenario(PerceptFKScenarios.Bwc2025SelectButtonHold);
        }

        public static bool IsAvailable() => BoardInfoWrapper.IsBodycam2025();

    }
}
