using System;
using Ion.Framework.Service;
using System.Collections.Generic;
using System.IO;

namespace Ion.Framework.Point_to_Point
{
    /// <summary>
    /// This class represents Point-To-Point Audio connection and defines an interface to get/set all of its properties.
    /// </summary>
    public interface IP2PAudioConnection : IP2PConnection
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
            // Read-only here, unlike Instance, and separate from the ConnectionUnamangedId
            // inherited from IP2PConnection.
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
            // Settable, and defaults to -1 rather than the 0 used by UniqueId.
            get; 
            set; 
        }   
     
        /// <summary>
        ///  This is instance name of source audio input
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: --
        /// <para></para>
        /// </summary>
        string InstanceName
        { 
            // No setter is exposed, so the name cannot be assigned through this interface.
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
        /// This is audio stream source address to which this connection is bind.
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: localhost
        /// <para></para>
        /// </summary>
        string SrcAddress
        { 
            get; 
            set; 
        }

        /// <summary>
        /// This is audio stream source port to which this connection is bind.
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: 0
        /// <para></para>
        /// </summary>
        ushort SrcPort
        { 
            // As a ushort, the port is limited to 0-65535; DstPort has the same limit.
            get; 
            set;
        }     

        /// <summary>
        /// This is source audio connection child connection id
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: 0
        /// <para></para>
        /// </summary>
        string SrcInput
        { 
            // Unlike SrcPort, the child connection id is held as a string.
            get; 
            set; 
        }

        /// <summary>
        /// This is audio stream destination address to which this connection is bind.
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
        /// This is audio stream destination port to which this connection is bind.
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: 0
        /// <para></para>
        /// </summary>
        ushort DstPort
        { 
            get; 
            set;
        }

        /// <summary>
        /// This is destination audio connection child connection id
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: 0
        /// <para></para>
        /// </summary>
        string DstOutput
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
