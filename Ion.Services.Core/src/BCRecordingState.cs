/*
 * Recording states reported by IBodyCamService.CurrentRecordingState, with None as zero.
 */
namespace Ion.Services.Core
{
    public enum BCRecordingState
    {
        None = 0,
        CRecording = 1,
        ERecording = 2,
    }
}
