using System;
using Ion.Framework.Service;

namespace Ion.Framework.Point_to_Point
{
    /// <summary>
    /// This class represents Point-To-Point Serial connection and defines an interface to get/set all of its properties.
    /// </summary>
    public interface IP2PSerialConnection : IP2PConnection
    {
        /// <summary>
        /// This is a unique id used to uniquely identify a connection.
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: 0
        /// <para></para>
        /// </summary>
        int UniqueId{ get; }

        /// <summary>
        /// This determines whether connection is enabled or disabled.
        /// <para></para>
        /// Range: [true,false]
        /// <para></para>
        /// Default: false
        /// <para></para>
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// This text can be used to give a better description for an input connection
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: --
        /// <para></para>
        /// </summary>
        string Description{ get; set; }

        /// <summary>
        /// This is serial data stream source address to which this connection is bind.
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: localhost
        /// <para></para>
        /// </summary>
        string SrcAddress{ get; set; }

        /// <summary>
        /// This is serial data stream source port to which this connection is bind.
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: 0
        /// <para></para>
        /// </summary>
        ushort SrcPort{ get; set;}     

        /// <summary>
        /// This is source serial data connection child connection id
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: 0
        /// <para></para>
        /// </summary>
        string SrcInput{ get; set; }

        /// <summary>
        /// This is serial data stream destination address to which this connection is bind.
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: localhost
        /// <para></para>
        /// </summary>
        string DstAddress{ get; set;}

        /// <summary>
        /// This is serial data stream destination port to which this connection is bind.
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: 0
        /// <para></para>
        /// </summary>
        ushort DstPort{ get; set;}

        /// <summary>
        /// This is destination serial data connection child connection id
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: 0
        /// <para></para>
        /// </summary>
        string DstOutput{ get; set; }

        /// <summary>
        /// Returns whether the connection started, so check the result. Unlike the media
        /// connections, this interface has no Persist, Refresh or Export. Every address, port and
        /// child id here is settable, including DstOutput. Both ports are ushort, limited to
        /// 0-65535.
        /// </summary>
        bool StartConnection();

        /// <summary>
        /// Returns nothing, so callers cannot tell from this call whether the connection stopped.
        /// Connected, inherited from IP2PConnection, is a separate member that can be read
        /// afterwards.
        /// </summary>
        void StopConnection();

    }
}
