/*
 * Single-method hook that hands an IRecordingStorage instance to an implementer.
 */
namespace Ion.Framework
{
    public interface IRecordingStorageInitialize
    {
        void RegisterRecordingStorage(IRecordingStorage recordingStorage);
    }
}
