/*
 * Holds the persistence half of the abstract input connection. Persist and Refresh override base
 * members and return null for any list of property names, while Export writes nothing to the
 * writer it receives, whatever the memory flag.
 */
using System.Collections.Generic;
using System.Threading;
using FLAIR.Multicast;
using Ion.Framework;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Schedule;
using Ion.Framework.Service;
using Ion.Services.Media.Data;
using RTSPp2p.Client;
using System.Diagnostics;
using System.IO;
using EventWaitHandle = System.Threading.EventWaitHandle;
using Switch = Ion.Framework.Point_to_Point.Switch;
using System.Runtime.CompilerServices;

namespace Ion.Services.Media.Point_to_Point
{
    public abstract partial class P2PMediaInputConnection
    {
        /// <summary>
        /// Persist the parameters of the connection
        /// </summary>
        /// <param name="propertyNames"></param>
        /// <returns>A list of PropertyDescription</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<PropertyDescription> Persist (PropertyNameList propertyNames)
        {
            // Returns null rather than an empty list, so a caller that runs foreach over the
            // result gets a NullReferenceException.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<PropertyDescription> Refresh (PropertyNameList propertyNames)
        {
            // Refresh likewise ignores the requested names and returns null.
            return null;
        }

        /// <summary>
        /// The writer is left untouched, so the stream holds only what the caller writes before and
        /// after this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Export (StreamWriter writer, bool memory)
        {
        }
    }
}
