/*
 * Wakes or pages the OLED display on a short key tap, on any body camera. When undocked, only
 * Forward alone triggers it. When docked, a lone tap of ListenButton, PlayButton or Forward does;
 * the recording scenarios that use Listen and Play require the device to be undocked.
 */
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;
using Ion.Services.Core.Common.FunctionKeyScenario;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenario(AvailableFunc = nameof(FKBwcOledScenario.IsAvailable))]
    public class FKBwcOledScenario : FunctionKeyScenario
    {
        #region Public members
        #region Constructors

        public FKBwcOledScenario()
            : base("oled")
        {
            Triggers =
            [
                new()
                {
                    // The two triggers have opposite Docked conditions, so at any moment only one
                    // of them is allowed.
                    Keys = [ (int)PerceptKeys.Forward ],
                    MatchType = FKKeyMatchType.AnySinglePress,
                    MinDelay = 0,
                    MaxDelay = 3000, // Click and quick release
                    IsAllowedFunc = () => !Docked
                },
                new()
                {
                    Keys = [ (int)PerceptKeys.ListenButton, (int)PerceptKeys.PlayButton, (int)PerceptKeys.Forward ],
                    MatchType = FKKeyMatchType.AnySinglePress,
                    MinDelay = 0,
                    MaxDelay = 3000, // Click and quick release
                    IsAllowedFunc = () => Docked
                }
            ];
        }

        #endregion

        public override void Run()
        {
            BodyCam?.OnFKScenario(PerceptFKScenarios.Oled);

            // If the display is already on, a tap moves to the next screen. If it is off, the
            // body-camera information is refreshed first and then the main screen is shown.
            if (Display.IsDisplayOn)
            {
                IonLogger.GetInstance().Log(TraceModule.TMIONSRVC, TraceLevel.DEBUGDETAIL, "Run scenario scroll display screen");
                Display.CurrentScreen = Display.NextScreen;
                // This return stops a tap on a lit display from also jumping back to Main.
                return;
            }

            IonLogger.GetInstance().Log(TraceModule.TMIONSRVC, TraceLevel.DEBUGDETAIL, "Run scenario light on display screen");
            BodyCam?.RefreshDisplayScreenInformation();
            Display.CurrentScreen = PerceptScreens.Main;
        }
        #endregion

        public static bool IsAvailable() => BoardInfoWrapper.IsBodycam();
    }
}
