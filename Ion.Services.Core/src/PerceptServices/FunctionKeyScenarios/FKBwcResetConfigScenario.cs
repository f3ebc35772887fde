/*
 * Reports ResetConfig to the body-camera service when all four of ListenButton, RecordStopButton,
 * PlayButton and Back are held together for 5000 ms or more while undocked, on any body camera.
 */
using Ion.Framework;
using Ion.Services.Core.Common;
using Ion.Services.Core.Common.FunctionKeyScenario;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenario(AvailableFunc = nameof(FKBwcResetConfigScenario.IsAvailable))]
    public class FKBwcResetConfigScenario : FunctionKeyScenario
    {
        #region Public members
        #region Constructors

        public FKBwcResetConfigScenario()
            : base("resetconfig")
        {
            Triggers =
            [
                new()
                {
                    // ExactPress needs exactly four involved keys here. So while all four are
                    // down, the two-key scenarios on subsets of them (privacy, APN QR, flashlight)
                    // do not match.
                    Keys = [ (int)PerceptKeys.ListenButton, (int)PerceptKeys.RecordStopButton, (int)PerceptKeys.PlayButton, (int)PerceptKeys.Back],
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 5000,
                    MaxDelay = int.MaxValue,
                    IsAllowedFunc = () => !Docked
                },
            ];
        }

        #endregion

        public override void Run()
        {
            BodyCam?.OnFKScenario(PerceptFKScenarios.ResetConfig);
        }
        #endregion

        public static bool IsAvailable() => BoardInfoWrapper.IsBodycam();

    }
}
