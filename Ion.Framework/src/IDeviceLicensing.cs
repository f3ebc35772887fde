/*
 * Per-input stream licenses: check availability, acquire one, and release it afterwards.
 */
namespace Ion.Framework
{
    public interface IDeviceLicensing
    {
        bool CanAcquireStreamLicense(string inputId);

        bool AcquireStreamLicense(string inputId);

        void ReleaseStreamLicense(string inputId);
    }
}
