using System;
using Ion.Framework.Service;
using System.Collections.Generic;
using System.IO;

namespace Ion.Framework.Point_to_Point
{
    /// <summary>
    /// This class represents Point-To-Point Video connection and defines an interface to get/set all of its properties.
    /// </summary>
    public interface IP2PMediaOutputConnection : IP2PConnection
    {
        /// <summary>
        /// This is a unique id used to uniquely identify a connection.
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: 0
        /// <para></para>
        /// </summary>
        int UniqueId
        { 
            // An output connection has only a destination side; there is no source address or port
            // here.
            get; 
        }

        /// <summary>
        /// This determines whether connection is enabled or disabled.
        /// <para></para>
        /// Range: [true,false]
        /// <para></para>
        /// Default: false
        /// <para></para>
        /// </summary>
        bool Enabled
        {
            // Defaults to false, so a connection has to be enabled explicitly.
            get; 
            set;
        }

        /// <summary>
        /// This is a unique id (not important to end user) used to uniquely to identify a connection.
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: -1
        /// <para></para>
        /// </summary>
        int Instance
        { 
            get; 
            set; 
        }   
     
        /// <summary>
        ///  This is instance name of source video input
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: --
        /// <para></para>
        /// </summary>
        string InstanceName
        { 
            // No setter; the name cannot be changed through this interface.
            get;
        }

        /// <summary>
        /// This text can be used to give a better description for an input connection
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: --
        /// <para></para>
        /// </summary>
        string Description
        { 
            get; 
            set; 
        }

        /// <summary>
        /// This is video stream destination address to which this connection is bind.
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: localhost
        /// <para></para>
        /// </summary>
        string DstAddress
        { 
            get; 
            set;
        }

        /// <summary>
        /// This is video stream destination port to which this connection is bind.
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: 0
        /// <para></para>
        /// </summary>
        ushort DstPort
        {
            // As a ushort, the port is limited to 0-65535.
            get;
            set;
        }

        /// <summary>
        /// This is destination video connection child connection id
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: 0
        /// <para></para>
        /// </summary>
        string DstOutput { get; }

        /// <summary>
        /// Whether the remote end may send audio back over the connection.
        /// </summary>
        bool BackChannelControl { get; set; }
        /// <summary>
        /// DstOutput and DstDecoder are both read-only here, whereas IP2PVideoConnection lets both
        /// be set.
        /// </summary>
        string DstDecoder { get; }

        /// <summary>
        /// A plain string, not the Http ConnectionType enum. The settable value and
        /// CurrentConnectionType are separate members, so the requested type and the current one
        /// are read apart.
        /// </summary>
        string ConnectionType { get; set; }
        string CurrentConnectionType { get; }

        /// <summary>
        /// This is video stream output URI for clients to connecting to.
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: --
        /// <para></para>
        /// </summary>
        string ActiveConnectionURI
        { 
            // A plain string, so this interface applies no URI format check when it is set.
            get;
            set; 
        }

        /// <summary>
        /// This is video stream source client's IP from which it connected.
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: --
        /// <para></para>
        /// </summary>
        string ClientIp
        { 
            get;
            set; 
        }

        /// <summary>
        /// Settable alongside ClientIp and ActiveConnectionURI; this interface does not keep the
        /// three in step.
        /// </summary>
        IP2PActiveClient ActiveClient
        {
            get;
            set;
        }

        /// <summary>
        /// Both take the names of the properties to act on and return a list of
        /// PropertyDescription.
        /// </summary>
        List<PropertyDescription> Persist(PropertyNameList propertyNames);
        List<PropertyDescription> Refresh(PropertyNameList propertyNames);
        /// <summary>
        /// Writes to a StreamWriter supplied by the caller; the meaning of the memory flag rests
        /// with the implementation.
        /// </summary>
        void Export(StreamWriter writer, bool memory);
    }
}
