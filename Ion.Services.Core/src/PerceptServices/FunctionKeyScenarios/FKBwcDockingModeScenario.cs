/*
 * Reports the docking-mode scenario to BodyCam when Listen or Play alone is held for 5 s or more
 * while the camera is docked. Its availability check excludes boards that are not body cameras and
 * the Nano product.
 */
using Ion.Framework;
using Ion.Services.Core.Common;
using Ion.Services.Core.Common.FunctionKeyScenario;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenario(AvailableFunc = nameof(FKBwcDockingModeScenario.IsAvailable))]
    public class FKBwcDockingModeScenario : FunctionKeyScenario
    {
        #region Public members
        #region Constructors

        public FKBwcDockingModeScenario()
            : base("dockingmode")
        {
            // UpdateState checks the allow condition on each call, so undocking during the hold
            // clears the start time and the 5 s count restarts.
            Triggers =
            [
                new()
                {
                    // Applies only when docked: either key alone held 5 s. The undocked hold on
                    // the same keys goes to other scenarios.
                    Keys = [ (int)PerceptKeys.ListenButton, (int)PerceptKeys.PlayButton ],
                    MatchType = FKKeyMatchType.AnySinglePress,
                    MinDelay = 5000,
                    MaxDelay = int.MaxValue, // Pressed for 5+ seconds
                    IsAllowedFunc = () => Docked
                }
            ];
        }

        #endregion

        public override void Run()
        {
            BodyCam?.OnFKScenario(PerceptFKScenarios.DockingMode);
        }
        #endregion

        public static bool IsAvailable()
            => BoardInfoWrapper.IsBodycam() &&
               BoardInfoWrapper.GetProductId() != BoardInfoProductId.BodyCamNano;
    }
}
