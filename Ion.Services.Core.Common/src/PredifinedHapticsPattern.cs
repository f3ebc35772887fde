/*
 * Named haptic patterns with implicit values from Short = 0 to SnapshotSuccess = 7.
 */
namespace Ion.Services.Core.Common
{
    public enum PredifinedHapticsPattern
    {
        Short,
        Long,
        RecordingStop,
        Identify,
        ButtonPressed,
        QRCodeSuccess,
        QRCodeError,
        SnapshotSuccess
    }
}
