using System;
using System.Collections.Generic;
using System.IO;
using Ion.Framework.Service;

namespace Ion.Framework.Point_to_Point
{
    /// <summary>
    /// Unlike IP2PVideoConnection, this has no source address or port; the source is named only by
    /// SrcInput and SrcEncoder.
    /// </summary>
    public interface IP2PMediaInputConnection : IP2PConnection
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
            // Defaults to -1, unlike the 0 of UniqueId, and can be set.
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
        /// This is source video input id
        /// <para></para>
        /// Range: []
        /// <para></para>
        /// Default: 0
        /// <para></para>
        /// </summary>
         string SrcInput
        { 
            // Read-only here, while SrcEncoder can be set.
            get; 
        }

        /// <summary>
        /// Settable, so the encoder can change while SrcInput stays fixed through this interface.
        /// </summary>
        string SrcEncoder
        {
            get;
            set;
        }

        /// <summary>
        /// 1-based index of the video source (encoder) of the input the connection sends.
        /// </summary>
        uint SrcVideoSourceIndex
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
            // As a ushort, the destination port is limited to 0-65535.
            get; 
            set;
        }

        /// <summary>
        /// Both take the names of the properties to act on and return a list of
        /// PropertyDescription.
        /// </summary>
        List<PropertyDescription> Persist(PropertyNameList propertyNames);
        List<PropertyDescription> Refresh(PropertyNameList propertyNames);
        void Export(StreamWriter writer, bool memory);
    }
}
