using Ion.Framework;
using System;

namespace Ion.Services.Core
{
    /// <summary>
    /// Command information
    /// </summary>
    internal class CommandInfo
    {
        /// <summary>
        /// Is this command allowed from any connection
        /// </summary>
        public bool Public { get; set; }

        /// <summary>
        /// Command usage
        /// </summary>
        public string Usage { get; set; }

        /// <summary>
        /// Command description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Command details
        /// </summary>
        public string Details { get; set; }

        /// <summary>
        /// Command proc for raw sockets
        /// </summary>
        public Action<string, System.Net.Sockets.Socket> CommandProc { get; set; }

        /// <summary>
        /// Command proc for console
        /// </summary>
        public Action<string, System.Net.Sockets.Socket, CommandConsole.ConsoleClientContext> CommandProcExt { get; set; }
    }
}
