/*
 * Handles a hold of Listen and Back together, with no other key down, for 5 s or more. It reports
 * the battery-transport scenario to BodyCam and then switches BodyCam into battery transport mode.
 * It is available on any body camera board.
 */
using Ion.Framework;
using Ion.Services.Core.Common;
using Ion.Services.Core.Common.FunctionKeyScenario;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenario(AvailableFunc = nameof(FKBwcBatteryTransportScenario.IsAvailable))]
    public class FKBwcBatteryTransportScenario : FunctionKeyScenario
    {
        #region Public members
        #region Constructors

        public FKBwcBatteryTransportScenario()
            : base("batterytransport")
        {
            Triggers =
            [
                new()
                {
                    // No IsAllowedFunc is set, so the default always allows it, docked or not.
                    Keys = [ (int)PerceptKeys.ListenButton, (int)PerceptKeys.Back ],
                    MatchType = FKKeyMatchType.ExactPress,
                    MinDelay = 5000,
                    MaxDelay = int.MaxValue
                }
            ];
        }

        #endregion

        public override void Run()
        {
            BodyCam?.OnFKScenario(PerceptFKScenarios.BatteryTransport);
            // Runs after the scenario notification. With no BodyCam, neither call happens.
            BodyCam?.BatteryTransportModeOn();
        }
        #endregion

        public static bool IsAvailable() => BoardInfoWrapper.IsBodycam();

    }
}
