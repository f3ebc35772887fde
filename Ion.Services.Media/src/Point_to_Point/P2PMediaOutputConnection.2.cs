/*
 * Holds the persistence half of the abstract output connection. Persist and Refresh return null
 * for any list of property names, and Export leaves the writer untouched whatever the memory flag.
 */
using System.IO;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Ion.Framework;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Schedule;
using Ion.Framework.Service;

using Ion.Services.Media.Data;

using RTSPp2p.Client;

namespace Ion.Services.Media.Point_to_Point
{
    public abstract partial class P2PMediaOutputConnection
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<PropertyDescription> Persist (PropertyNameList propertyNames)
        {
            // Returns null rather than an empty list, whatever names are requested.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<PropertyDescription> Refresh (PropertyNameList propertyNames)
        {
            // Refresh ignores the requested names and also returns null.
            return null;
        }

        /// <summary>
        /// Nothing is written, so the stream holds only what the caller adds around this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Export (StreamWriter writer, bool memory)
        {

        }
    }
}
