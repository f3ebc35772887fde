/*
 * Single-method interface taking a broker host and port, device and customer names, and
 * credentials in one call.
 */
namespace Ion.Services.Core.Common
{
    public interface IClearanceService
    {
        void SetCredentialInformation(
            string broker,
            int port,
            string deviceName,
            string customerId,
            string username,
            string password);
    }
}
