/*
 * Declares the abstract input connection built on P2PConnection, with three constructors and the
 * settings that describe a media input: identity, media type, description, source input and video
 * source index, destination address and port, MTU, TTL and an H264 marker flag. In the code shown,
 * each constructor leaves the instance at its defaults and every setter discards its value. Every
 * getter returns a fixed 0, null or true, so writing a property and reading it back does not
 * round-trip. The static ID helpers keep no counter, and the companion partial declaration
 * supplies Persist, Refresh and Export.
 */
using System.Xml;
using System.Threading;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;

using Ion.Framework;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Schedule;
using Ion.Framework.Utilities;
using Ion.Framework.Service;

using Ion.Services.Media.Data;
using Ion.Services.Media.Point_to_Point;

using Ion.Common;

using FLAIR.Hardware.Utilities;
using RTSPp2p.Client;
using EventWaitHandle = System.Threading.EventWaitHandle;
using Switch = Ion.Framework.Point_to_Point.Switch;

using SkewTVector = System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, int>>;
using System.Runtime.CompilerServices;


namespace Ion.Services.Media.Point_to_Point
{
    public abstract partial class P2PMediaInputConnection : P2PConnection, IP2PMediaInputConnection
    {
        #region "Constructor"

        /// <summary>
        /// The id argument is not stored, so UniqueId still reads 0 after this constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public P2PMediaInputConnection (int id)
        {
        }

        /// <summary>
        /// The configuration object is not read, and no property takes its values from it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public P2PMediaInputConnection (P2PMediaInputConnectionConfiguration config)
        {
        }

        /// <summary>
        /// None of the template, uniqueId or instance arguments is kept; Instance and UniqueId both
        /// read 0 afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public P2PMediaInputConnection (P2PMediaInputConnectionConfiguration template, int uniqueId, int instance)

        {

        }


        /// <summary>
        /// Generate an ID from a static member
        /// </summary>
        /// <returns>The next connection ID</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static public int GetNextConnectionId ()
        {
            // Returns 0 on every call, so two connections asking in turn both receive 0 and no
            // counter advances.
            return 0;
        }


        /// <summary>
        /// Initialize the next connection ID from an instance's ID
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InitNextConnectionId ()
        {
        }

        #endregion

        #region "Public Parameters"

        /// <summary>
        /// Get this connection's ID
        /// </summary>
        public virtual int UniqueId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns 0 whatever id was passed to a constructor.
                return 0;
            }
        }

        /// <summary>
        /// The setter ignores its value and the getter returns true, so setting Enabled to false
        /// does not take hold.
        /// </summary>
        public override bool Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Instance of the connection
        /// </summary>
        public virtual int Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns 0 whatever was assigned through the setter below.
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Instance Name of the connection. Dynamically Generated
        /// </summary>
        public virtual string InstanceName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null for every instance; no name is built from Instance.
                return null;
            }
        }

        /// <summary>
        /// The type of media (ie. SDVideo, HDVideo, Audio etc...)
        /// </summary>
        public virtual string MediaType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null for any media type that was set.
                return null;
            }
        }

        public virtual string Description
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null, and the setter above discards any text written to it.
                return null;
            }
        }

        /// <summary>
        /// The source to send as the producer
        /// </summary>
        public virtual string SrcInput
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null, so no producer source is reported.
                return null;
            }
        }

        /// <summary>
        /// Unsigned, so a negative index cannot be assigned; the getter returns 0U.
        /// </summary>
        public virtual uint SrcVideoSourceIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0U;
            }
        }

        public virtual string DstAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null whatever address was written.
                return null;
            }
        }

        /// <summary>
        /// Destination port or On Demand filename
        /// </summary>
        public virtual ushort DstPort
        {
            // As a ushort, values range from 0 to 65535; the getter returns 0 in every case.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// The size of the MTU used for sending RTP packets
        /// </summary>
        public virtual uint Mtu
        {
            // Unsigned, so a negative MTU cannot be expressed; the getter returns 0U.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0U;
            }
        }

        /// <summary>
        /// The network TTL
        /// </summary>
        public virtual uint Ttl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns 0U for every connection.
                return 0U;
            }
        }

        /// <summary>
        /// In H264 add RTP marker at beginning of Sps/Pps packets
        /// </summary>
        public virtual bool AddSpsPpsRtpMarker
        {
            // The getter returns true, so the marker flag reads as on even after false is written.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        public override int BoardId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Overrides the base board id and returns 0 for every connection.
                return 0;
            }
        }

        #endregion

    }
}
