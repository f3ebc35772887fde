/*
 * Starts and stops a recorder and reports its SimpleRecorderStatus.
 */
using Ion.Framework;

namespace Ion.Services.Media.Common
{
    public interface ISimpleRecorder
    {
        void StartRecording();
        void StopRecording();

        SimpleRecorderStatus RecorderState { get; }
    }
}
