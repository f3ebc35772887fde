/*
 * Asks BodyCam to record a snapshot when RecordStop or Back alone is clicked and released within 3
 * s, while the camera is undocked and out of privacy mode. The scenario notification is sent
 * first, then the snapshot request with a fixed name and path.
 */
using Ion.Framework;
using Ion.Services.Core.Common;
using Ion.Services.Core.Common.FunctionKeyScenario;

namespace Ion.Services.Core.PerceptServices.FunctionKeyScenarios
{
    [BodyCamFunctionKeyScenario(AvailableFunc = nameof(FKBwcSnapshotScenario.IsAvailable))]
    public class FKBwcSnapshotScenario : FunctionKeyScenario
    {
        #region Public members
        #region Constructors

        public FKBwcSnapshotScenario()
            : base("snapshot")
        {
            // If a second key joins the press, the single-key match fails and the start time is
            // cleared, so the lone key must be pressed again.
            Triggers =
            [
                new()
                {
                    // ContainsOnly means either key alone triggers this. Both keys together go to
                    // the flashlight scenario instead.
                    Keys = [ (int)PerceptKeys.RecordStopButton, (int)PerceptKeys.Back ],
                    MatchType = FKKeyMatchType.AnySinglePress,
                    MinDelay = 0,
                    MaxDelay = 3000, // Click and quick release
                    IsAllowedFunc = () => !Docked && !(BodyCam?.IsPrivacyModeEnabled ?? false)
                },
            ];
        }

        #endregion

        public override void Run()
        {
            BodyCam?.OnFKScenario(PerceptFKScenarios.Snapshot);
            BodyCam?.SendRecordSnapshot(
                "snapshot", // filename
                "BCFunctionKey/Snapshot" // path
            );
        }
        #endregion

        /// <summary>
        /// Excluded on the Nano product.
        /// </summary>
        public static bool IsAvailable()
            => BoardInfoWrapper.IsBodycam() &&
               BoardInfoWrapper.GetProductId() != BoardInfoProductId.BodyCamNano;
    }
}
