/*
 * Defines a body-camera scenario that fires when exactly RecordStopButton and Back are held
 * together for 5000 ms or more while privacy mode is off; running it only reports ApnQrCode to the
 * body-camera service.
 */
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using Ion.Services.Core.Common.FunctionKeyScenario;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenario(AvailableFunc = nameof(FKBwcEventApnQrCode.IsAvailable))]
    public class FKBwcEventApnQrCode : FunctionKeyScenario
    {
        #region Public members
        #region Constructors

        public FKBwcEventApnQrCode()
            : base("apnqrreader")
        {
            Triggers =
            [
                new()
                {
                    // The flashlight scenario uses the same key pair, and hold time tells the two
                    // apart: under 3000 ms there, 5000 ms or more here. With no BodyCam, privacy
                    // counts as off.
                    Keys = [ (int)PerceptKeys.RecordStopButton, (int)PerceptKeys.Back ],
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 5000,
                    MaxDelay = int.MaxValue, // Pressed for 5+ seconds
                    IsAllowedFunc = ()=> !(BodyCam?.IsPrivacyModeEnabled ?? false)
                },
            ];
        }

        #endregion

        public override void Run()
        {
            BodyCam?.OnFKScenario(PerceptFKScenarios.ApnQrCode);
        }
        #endregion

        public static bool IsAvailable() => BoardInfoWrapper.IsBodycam();
    }
}
