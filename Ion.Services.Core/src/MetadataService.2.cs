/*
 * Declares a service class that attributes register under an identifier, category, version, health
 * check and configuration type, and whose properties are published as component attributes with
 * access rules, ranges and units. Every member body is fixed: getters and methods return null,
 * zero or true, and void methods and event handlers do nothing. Settable properties are plain
 * auto-properties, so values written through them are only stored and read back. No order of calls
 * is required, because no method reads or changes state that another sets.
 */
using System;
using System.ComponentModel;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Event;
using Ion.Framework.Service;
using Ion.Framework.XmlUtil;
using File = System.IO.File;
using Ion.Services.Media.Common;
using System.Net;
using System.Collections.Generic;

namespace Ion.Services.Core
{
    /// <summary>
    /// The configuration type is named by an assembly-qualified string, so the compiler does not
    /// check it; renaming or moving that class breaks the binding only at run time.
    /// </summary>
    [ServiceIdentifier("MetadataService")]
    [Description("Metadata Service")]
    [ServiceCategory("9007C46D-83B1-4AD5-9D5F-7AB6D020C5BF")]
    [ServiceVersion("1.0")]
    [HealthCheck("MetadataService", "Metadata Service", "internalService",
        "Internal Services", HealthCheckState.unknown)]
    [ServiceConfiguration("Ion.Services.Core.Data.MetadataServiceConfiguration, Ion.Services.Core")]
    [DisplayName("Metadata Service")]
    public class MetadataService : BaseService, IMetadataService, IEventSubscribers
    {
        #region IMetadataService

        /// <summary>
        /// Both values are constants: the name is always null and the stream id always 0.
        /// </summary>
        public string FullName => null;

        public uint StreamManagerStreamId => 0;

        /// <summary>
        /// Only ReadAccess is given here; unlike MulticastAuto, no WriteAccess is set.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.enabled", IsCodeDefined = true,
            ReadAccess = SecurityAccessorType.Public, HttpServiceName = "system",
            ServiceName = "MetadataService")]
        public override bool Enabled { get; set; }

        /// <summary>
        /// The possible values are found by the string name "MetadataProvidersPossibleValues",
        /// which must keep matching the private property below; renaming that property breaks the
        /// link without a compile error.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.providers",
            IsCodeDefined = true,
            ReadAccess = SecurityAccessorType.Public, HttpServiceName = "system",
            ServiceName = "MetadataService", IsPossibleValuesDynamic = true,
            PossibleValues = "MetadataProvidersPossibleValues")]
        public MetadataProvider Providers { get; set; }

        /// <summary>
        /// Returns null, so the dynamic list of provider values it feeds is always null.
        /// </summary>
        private string MetadataProvidersPossibleValues => null;

        /// <summary>
        /// Get-only auto-property with no initializer and an empty constructor, so it is always
        /// null; GetMetadataRtspStreamingUriPath also returns null.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.rtspstreaminguripath",
            IsCodeDefined = true, ReadAccess = SecurityAccessorType.Public,
            HttpServiceName = "system", ServiceName = "MetadataService",
            ReadOnly = true)]
        public string RtspStreamingUriPath { get; }

        /// <summary>
        /// Likewise never assigned, so always null.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.webtreaminguripath",
            IsCodeDefined = true, ReadAccess = SecurityAccessorType.Public,
            HttpServiceName = "system", ServiceName = "MetadataService",
            ReadOnly = true)]
        public string WebStreamingUriPath { get; }

        [PropertyAttribute(ComponentAttributeName = "#.multicastauto", IsCodeDefined = true,
            ReadAccess = SecurityAccessorType.Public, WriteAccess = SecurityAccessorType.Public,
            IsExportable = true, HttpServiceName = "system",
            ServiceName = "MetadataService")]
        public virtual bool MulticastAuto { get; set; }


        [PropertyAttribute(ComponentAttributeName = "#.multicastipaddress",
            IsCodeDefined = true,
            ReadAccess = SecurityAccessorType.Public, WriteAccess = SecurityAccessorType.Public,
            IsExportable = false, HttpServiceName = "system",
            ServiceName = "MetadataService", MaxSize = 15)]
        public string MulticastIPAddress { get; set; }

        /// <summary>
        /// Carries no PropertyAttribute, so unlike the IPv4 address it is not published as a
        /// component attribute.
        /// </summary>
        public string MulticastIPv6Address { get; set; }

        /// <summary>
        /// The range 1 to 65535 covers every valid port and excludes 0.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.multicastport", IsCodeDefined = true,
            ReadAccess = SecurityAccessorType.Public, WriteAccess = SecurityAccessorType.Public,
            IsExportable = false, HttpServiceName = "system",
            ServiceName = "MetadataService", MinValue = 1, MaxValue = 65535)]
        public int MulticastPort { get; set; }

        /// <summary>
        /// Empty body: calling it changes nothing, including MulticastPort.
        /// </summary>
        public void RefreshMulticastPort()
        {
        }

        /// <summary>
        /// IsPublic is false even though read and write access are Public.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.multicastttl", IsCodeDefined = true,
            IsPublic = false,
            ReadAccess = SecurityAccessorType.Public, WriteAccess = SecurityAccessorType.Public,
            IsExportable = false, HttpServiceName = "system",
            ServiceName = "MetadataService")]
        public int MulticastTTL { get; set; }

        /// <summary>
        /// Sampling interval in seconds, bounded from 0 to 3600, that is, up to one hour.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.gpssampling", IsCodeDefined = true,
            ReadAccess = SecurityAccessorType.Public, HttpServiceName = "system",
            MinValue = 0, MaxValue = 3600, ServiceName = "MetadataService",
            MeasuringUnit = "sec")]
        public int GpsSampling { get; set; }

        /// <summary>
        /// Bounded from 0 to 60 seconds, a far narrower range than GPS sampling.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.systemresourcesampling",
            IsCodeDefined = true, ReadAccess = SecurityAccessorType.Public,
            HttpServiceName = "system", MinValue = 0, MaxValue = 60,
            ServiceName = "MetadataService", MeasuringUnit = "sec")]
        public int SystemResourceSampling { get; set; }

        public string GetMetadataRtspStreamingUriPath()
        {
            return null;
        }

        /// <summary>
        /// Returns null whatever provider is passed, the same as the parameterless overload.
        /// </summary>
        public string GetMetadataRtspStreamingUriPath(MetadataProvider provider)
        {
            return null;
        }

        public string GetMetadataWebStreamingUriPath()
        {
            return null;
        }

        public string GetMetadataWebStreamingUriPath(MetadataProvider provider)
        {
            return null;
        }

        /// <summary>
        /// Both flags are constant true, so they never reflect Enabled or any provider setting.
        /// </summary>
        public bool IsRtspMetadataStreamingEnabled => true;

        public bool IsWebMetadataStreamingEnabled => true;

        /// <summary>
        /// Always returns null, so a caller that uses the returned source without a null check
        /// throws NullReferenceException.
        /// </summary>
        public IMetadataStreamingSource RegisterStreamSource(string id, MetadataProvider provider, string videoInput, IPEndPoint endpoint)
        {
            return null;
        }

        public IMetadataStreamingSource RegisterStreamSource(string id, MetadataProvider provider,
            string videoInput, string sessionId, byte rtpChannel)
        {
            return null;
        }

        /// <summary>
        /// Does nothing, so an id passed here is neither looked up nor removed.
        /// </summary>
        public void UnregisterStreamSource(string id)
        {
        }

        #endregion IMetadataService

        #region IEventSubscribers

        /// <summary>
        /// Returns a null enumerator rather than an empty one; a caller iterating it directly
        /// throws NullReferenceException.
        /// </summary>
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return null;
        }

        /// <summary>
        /// This handler and SystemResourcesChanged subscribe to the same "System/ResourcesChanged"
        /// topic.
        /// </summary>
        [EventSubscriber("System/ResourcesChanged")]
        public void OnConfigurationChanged(object sender, string topicName, EventArgs e)
        {
        }

        [EventSubscriber("System/ResourcesChanged")]
        public void SystemResourcesChanged(object sender, string topicName, EventArgs e)
        {
        }

        [EventSubscriber("System/NetworkActiveInterfaceChanged")]
        public void NetworkActiveInterfaceChanged(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// The handlers from here down have empty bodies, so each topic is received and ignored.
        /// </summary>
        [EventSubscriber("BCFunctionKey/Snapshot")]
        public void SnapshotTaken(object sender, string topicName, EventArgs e)
        {
        }

        [EventSubscriber("BCFunctionKey/EventRecording")]
        public void EventRecording(object sender, string topicName, EventArgs e)
        {
        }

        [EventSubscriber("BCFunctionKey/ContinuousRecording")]
        public void ContinuousRecording(object sender, string topicName, EventArgs e)
        {
        }

        [EventSubscriber("System/PostHealthConditionChanged")]
        public void OnPostHealthConditionChanged(object sender, string topicName, EventArgs e)
        {
        }

        [EventSubscriber("System/BodyCamDockingDetection")]
        public void OnBodyCamDockingDetection(object sender, string topicName, EventArgs e)
        {
        }

        #endregion

        #region Constructors

        public MetadataService()
        {
        }

        #endregion

        #region Implementation

        /// <summary>
        /// NoInlining keeps this method as its own call; it always returns true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsGpsFeatureSupported()
        {
            return true;
        }

        /// <summary>
        /// Both sampling methods have empty bodies, and nothing in this class starts them.
        /// </summary>
        private void MetadataStreamingThread()
        {
        }

        private void MetadataSystemResourceSamplingThread()
        {
        }

        private void OnGpsDataUpdate(IGpsPosition position)
        {
        }

        /// <summary>
        /// Both message builders return null.
        /// </summary>
        private string GetGpsPositionMessage()
        {
            return null;
        }

        private string GetSystemResourceUsageMessage()
        {
            return null;
        }

        #endregion

        #region BaseService

        /// <summary>
        /// Reports success for any combination of resetConfiguration and toDefault without touching
        /// stored configuration.
        /// </summary>
        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
        {
            return true;
        }

        /// <summary>
        /// Initialize and Validate always return true, and Shutdown releases nothing, because the
        /// class holds no resources.
        /// </summary>
        public override bool Initialize()
        {
            return true;
        }

        public override void Shutdown()
        {
        }

        public override bool Validate()
        {
            return true;
        }

        #endregion
    }
}
