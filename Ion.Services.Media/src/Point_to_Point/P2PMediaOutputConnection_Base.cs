/*
 * Declares the abstract output connection built on P2PConnection, with three constructors and the
 * settings that describe a media output and its active client: destination, decoder, connection
 * type, frame rate, codecs, stream mode and liveness. In the code shown, each constructor keeps
 * none of its arguments and every setter discards its value. Every getter returns a fixed true, 0,
 * null or default value, so no setting round-trips. Unlike the input connection, most of these
 * properties are not virtual; a subclass can only hide them with new, not override them.
 */
using System.Xml;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Ion.Common;
using Ion.Framework;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Schedule;
using Ion.Framework.Service;
using Ion.Framework.Utilities;

using Ion.Services.Media.Data;
using Ion.Services.Ports.Common;
using Ion.Services.Media.Point_to_Point;

using FLAIR.Network;
using System.Linq;

namespace Ion.Services.Media.Point_to_Point
{
    public abstract partial class P2PMediaOutputConnection : P2PConnection, IP2PMediaOutputConnection
    {
        /// <summary>
        /// The id argument is not stored, so UniqueId reads 0 afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public P2PMediaOutputConnection (int id)
        {
        }

        /// <summary>
        /// The configuration is not read, and no property takes its values from it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public P2PMediaOutputConnection (P2PMediaOutputConnectionConfiguration config)
        {
        }

        /// <summary>
        /// The template, uniqueId and instance arguments are all discarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public P2PMediaOutputConnection (P2PMediaOutputConnectionConfiguration template, int uniqueId, int instance)
        {
        }

        public virtual int UniqueId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns 0 regardless of any constructor argument.
                return 0;
            }
        }

        /// <summary>
        /// The getter returns true and the setter is empty, so the connection always reads as
        /// enabled.
        /// </summary>
        public override bool Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool BackChannelControl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Reads as true even after false is written.
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Not virtual, so a derived class that declares Instance hides this property instead of
        /// overriding it; the getter returns 0.
        /// </summary>
        public int Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string InstanceName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null for every instance.
                return null;
            }
        }

        public string MediaType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null whatever media type is written.
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string Description
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null, and written text is discarded.
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string DstAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null whatever address was assigned.
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public ushort DstPort
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // As a ushort, the range is 0 to 65535; the getter returns 0.
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string DstOutput
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null for any output that was set.
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string DstDecoder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null for any decoder that was set.
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string ConnectionType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null, so this property and CurrentConnectionType below both read null.
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string CurrentConnectionType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Read-only and null, with no link to the ConnectionType setter above.
                return null;
            }
        }

        public string ActiveConnectionURI
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null whatever URI was written.
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string ActiveConnectionStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Read-only; returns null.
                return null;
            }
        }

        public string ClientIp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null for any client address that was set.
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public int MaximumFrameRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns 0 whatever rate was assigned.
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public IP2PActiveClient ActiveClient
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null, so a caller that dereferences the active client without a null
                // check gets a NullReferenceException.
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public virtual List<P2PActiveClientSupportedCodec> SupportedCodecList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null rather than an empty list, so foreach over it throws a
                // NullReferenceException.
                return null;
            }
        }

        public virtual P2PStreamMode StreamMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns the default value of P2PStreamMode whatever mode was assigned.
                return default(P2PStreamMode);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public virtual string SrcAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null whatever source address was written.
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public virtual bool Liveness
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Reports the connection as alive on every call.
                return true;
            }
        }

        // Generate an ID from a static member
        [MethodImpl(MethodImplOptions.NoInlining)]
        static public int GetNextConnectionId ()
        {
            // Returns 0 on every call. This static member belongs to the output class alone and
            // shares nothing with the input connection's method of the same name.
            return 0;
        }

        // Initialize the next connection ID from an instance's ID
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InitNextConnectionId ()
        {

        }
    }
}
