/*
 * Toggles the public-info QR reader when the keys at indexes 1 and 3 (ids 2 and 4) are held
 * together for over 5000 ms. On release, CanHandle both decides and notifies the body camera,
 * writing a stop or start log line, while Run only flips the reader from its current started flag.
 * The reader can always be stopped this way, but it is only started while recording is stopped.
 * Privacy mode blocks both.
 */
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Extension;
using Ion.Framework.Logging;

namespace Ion.Services.Core
{
    [BodyCamFunctionKeyScenarioAttribute(
         Identifier = "apnqrreader",
         AvailableFunc = "IsAvailable"
    )]
    public class FKEventApnQrCode : FunctionKeyScenario
    {
        public FKEventApnQrCode()
            : base("apnqrreader")
        {
            m_Description = new FKScenarioDescription
            {
                KeyGroupIds = new List<FKGroup>()
                {
                    new FKGroup(new List<int>() {2, 4}),
                },

                MinDelay = 4999,
                MaxDelay = int.MaxValue
            };
        }

        public override bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            if (BodyCam?.IsPrivacyModeEnabled == true)
            {
                return false;
            }

            // Strictly greater than 5000, so exactly 5000 ms is declined, even though the
            // description's MinDelay is 4999.
            if (delay > 5000)
            {
                if (fkStates[1].State == FKState.beenpressed && fkStates[3].State == FKState.beenpressed &&
                    FunctionKeyState.KeysBeenPressed == 2)
                {
                    if (QrCodeConfigHelper?.QrCodeReaderStarted == true)
                    {
                        IonLogger.GetInstance()
                            .Log(TraceModule.TraceModuleServices, TraceLevel.TraceLevelInfo, "Stop QR Mode");
                        BodyCam?.OnFKScenario(BCFKScenarios.ApnQrCode);
                        return true;
                    }

                    // Reached only when the reader is idle. If recording is running, the release
                    // is left unclaimed and falls through to the held check, which cannot match
                    // released keys.
                    if (BodyCam.CurrentRecordingState == BodyCamRecordingState.Stopped)
                    {
                        IonLogger.GetInstance()
                            .Log(TraceModule.TraceModuleServices, TraceLevel.TraceLevelInfo, "Start QR Mode");
                        BodyCam?.OnFKScenario(BCFKScenarios.ApnQrCode);
                        return true;
                    }
                }

                // Still holding both keys matches when the reader is running or recording is stopped.
                // This claims the input early, before the keys are released.
                if (fkStates[1].State == FKState.pressed && fkStates[3].State == FKState.pressed &&
                    FunctionKeyState.KeysPressed == 2 &&
                    (QrCodeConfigHelper?.QrCodeReaderStarted == true ||
                     BodyCam.CurrentRecordingState == BodyCamRecordingState.Stopped))
                {
                    return true;
                }
            }

            return false;
        }

        public override void Run(IList<FunctionKeyState> fkStates)
        {
            // The same flag chooses the direction, so the action matches the log written in
            // CanHandle as long as the flag has not changed between the two calls.
            if (QrCodeConfigHelper?.QrCodeReaderStarted == true)
            {
                QrCodeConfigHelper?.StopPublicInfoQrMode();
            }
            else
            {
                QrCodeConfigHelper?.StartPublicInfoQrMode();
            }
        }

        public static bool IsAvailable()
        {
            return BoardInfoWrapper.GetBoardType(BoardInfoBoard.BoardInfoBoardMainboard) == BoardInfoBoardType.BoardInfoBoardTypeAla;
        }
    }
}
