/*
 * Declares a listener binding (board, port, module provider) and an FTP server started on a path
 * and port.
 */
using System.Net.Sockets;

namespace Ion.Framework
{
    public interface IListenerBindingInfo
    {
        int BoardId { get; }
        int Port { get; }
        ListenerModuleProvider ModuleProvider { get; set; }
    }

    public interface IFtpServer
	{
        void Start(string basePath, ushort port);
        void Stop();
        bool Running { get; }
	}
}
