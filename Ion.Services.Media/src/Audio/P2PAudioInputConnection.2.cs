/*
 * Exposes an audio input as a point-to-point media input connection, building on
 * P2PMediaInputConnection and adding an AudioInput accessor. Most overridden members are published
 * through Property attributes as component attributes of AudioInputManagerService under the
 * "media" HTTP service, with Demo read access, and each of those is marked IsExportable = false so
 * it stays out of configuration export. The remaining overrides carry no attribute and supply
 * identity values such as UniqueId, Instance, InstanceName and FullName.
 */
using System;
using System.Runtime.CompilerServices;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Utility;
using Ion.Services.Media.Point_to_Point;

namespace Ion.Services.Media.Audio
{
    /// <summary>
    /// Unlike the base type, this connection is bound to audio, so the AudioInput accessor gives
    /// callers the IAudioInput without going through the manager.
    /// </summary>
    public class P2PAudioInputConnection : P2PMediaInputConnection
    {
        /// <summary>
        /// Get the AudioInput for this connection.
        /// </summary>
        public IAudioInput AudioInput { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(IAudioInput); } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CommonInit() { }

        /// <summary>
        /// The unique id of this connection.  Unique across all connections and all types of connections.
        /// </summary>
        public override int UniqueId { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(int); } }

        /// <summary>
        /// Enabled is published as the "#.enabled" attribute but, unlike most audio output
        /// properties, carries no IsPublic flag here.
        /// </summary>
        [Property(ComponentAttributeName = "#.enabled", ReadAccess = AccessLevel.Demo, HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsCodeDefined = true, IsExportable = false)]
        public override bool Enabled { [MethodImpl(MethodImplOptions.NoInlining)] get { return true; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// Instance has a setter while InstanceName below is read-only, so only the number can be
        /// assigned from outside.
        /// </summary>
        public override int Instance { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(int); } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        public override string InstanceName { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(string); } }

        //Used by property attribute -- See base class for property descriptions
        public override string FullName { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(string); } }

        //Used by property attribute -- See base class for property descriptions
        [Property(ComponentAttributeName = "#.description", MinSize = 0, MaxSize = 255, ReadAccess = AccessLevel.Demo, HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsCodeDefined = true, IsExportable = false)]
        public override string Description { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(string); } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        //Used by property attributes -- See base class for property description
        [Property(ComponentAttributeName = "#.srcinput", ReadOnly = true, ReadAccess = AccessLevel.Demo, HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsCodeDefined = true, IsExportable = false)]
        public override string SrcInput { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(string); } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        [Property(ComponentAttributeName = "#.dstaddress", MinSize = 0, MaxSize = 15, ReadAccess = AccessLevel.Demo, HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsCodeDefined = true, IsExportable = false)]
        public override string DstAddress { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(string); } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// MinValue 1 excludes port 0, and MaxValue UInt16.MaxValue (65535) matches the ushort
        /// type.
        /// </summary>
        [Property(ComponentAttributeName = "#.dstport", MinValue = 1, MaxValue = UInt16.MaxValue, ReadAccess = AccessLevel.Demo, HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsCodeDefined = true, IsExportable = false)]
        public override ushort DstPort { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(ushort); } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
    }
}
