/*
 * Contract for a socket-based command console: enable and start or stop it, accept and close a
 * connection, authenticate or log out, and react to network initialization.
 */
using System;
using System.Net.Sockets;

namespace Ion.Services.Core
{
    public interface ICommandConsole
    {
        bool Enabled
        { get; set; }

        bool IsConnected
        { get; }

        void Start();

        void OnNetworkInitialized(Object sender, string topicName, EventArgs e);

        void Stop();

        void AcceptConnection(Socket ListenSocket);

        void CloseConnection();

        bool Authenticate();

        void Logout();
    }
}
