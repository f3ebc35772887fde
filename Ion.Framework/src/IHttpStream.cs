using System.Net.Sockets;

namespace Ion.Framework;

/// <summary>
/// Interface for interacting with long lived HTTP connection
/// </summary>
public interface IHttpStream
{        
    bool IsConnected { get; }      
    
    /// <summary>
    /// Exposes the raw socket behind the long lived connection.
    /// </summary>
    Socket Socket { get; }
}
