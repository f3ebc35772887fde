using System.Collections.Generic;
using System.Net;

namespace Ion.OpenPlatform.Solution
{
    /// <summary>
    /// Process-wide cache with one client per host, port, credentials and security setting.
    /// </summary>
    public sealed class OpenPlatformSolution
    {
        private OpenPlatformSolution()
        { }

        private static Dictionary<string, OpenPlatformClient> s_Clients = new Dictionary<string, OpenPlatformClient>();
        private static readonly object s_LockObject = new object();

		public static IOpenPlatformClient GetClientInstance(IPAddress host, ushort port, string username = "admin", string password = "", bool secured = false)
        {
            OpenPlatformClient result;

            lock (s_LockObject)
            {
                // Username, password and secured are part of the key, so each distinct set of
                // credentials gets its own client.
                string key = $"{host}:{port}\0{username}\0{password}\0{secured}";
                if (!s_Clients.TryGetValue(key, out result))
                {
                    result = new OpenPlatformClient(host, port, username, password, secured);
					result.OnClientDisposed += _ => Client_OnClientDisposed(key);
					s_Clients[key] = result;
				}
            }

            return result;
        }

        /// <summary>
        /// Runs when a client is disposed, so the next request for that endpoint builds a fresh
        /// client.
        /// </summary>
        private static void Client_OnClientDisposed(string key)
        {
			lock (s_LockObject)
			{
                if (s_Clients.ContainsKey(key))
				{
                    s_Clients.Remove(key);
                }
            }
        }
    }
}
