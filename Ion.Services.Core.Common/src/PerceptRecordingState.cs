/*
 * Recording state; None = 0 is the default, CRecording 1, ERecording 2.
 */
namespace Ion.Services.Core.Common
{
    public enum PerceptRecordingState
    {
        None = 0,
        CRecording,
        ERecording
    }
}
