/*
 * One call that receives broker endpoint, device identity and credentials together.
 */
namespace Ion.Services.Core
{
    public interface IClearanceService
    {
        void SetCredentialInformation(string broker, int port, string deviceName, string customerId, string username, string password);
    }
}
