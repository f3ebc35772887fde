/*
 * Declares a contract for connecting to a broker, reading a Url and connection state, and
 * disconnecting.
 */
namespace Ion.Clearance.Common
{
    public interface IClearanceUploadUrlFetcher
    {
        bool Connect(string broker, int port, string customerId, string clientId, string deviceName, string username, string password);
        void Disconnect();

        string Url { get; }
        bool IsConnected { get; }
    }
}
