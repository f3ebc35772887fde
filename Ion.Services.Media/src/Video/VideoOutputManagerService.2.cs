/*
 * Builds and tears down per-board video output objects and keeps their point-to-point connection
 * state in step. SetupVideo turns a board message into a BoardInfoBoard and then runs the creation
 * steps for the matching host VideoOutputBase. Those steps create decoders, then the
 * point-to-point connection, then the on-screen text objects; each is registered on the board's
 * FluentDevice and its property names are queued in RebuildPropertyList. If any step reports
 * failure, the output is removed again. RemoveVideo and RemoveVideoOutput deregister those
 * interfaces and drop host entries from VideoOutputBaseList. UpdateP2PConnections reads the stored
 * connection configuration and either clears a board's connections or pushes matching entries to
 * them. Much of the flow branches on P2P_MODE, source versus destination, and it relies on shared
 * state: VideoOutputBaseList, Devices, RebuildPropertyList and the P2pConns tables.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ion;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Log;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Service;
using Ion.Services.Media;
using Ion.Services.Media.Data;
using Ion.Services.Media.Native;
using Ion.Services.Media.Util;
using Ion.Services.Media.Video;
using Ion.Services.Media.P2P.Device;
using Ion.Services.Ports.Common;
using System.Collections;

namespace Ion.Services.Media.Video
{

    [ServiceIdentifier("VideoOutputManagerService")]
    [System.ComponentModel.Description("VideoOutput Manager Service")]
    [System.ComponentModel.DisplayName("ION VideoOutput Manager Service")]
    [ServiceVersion("1.0")]
    [ServiceCategory("CE58E4F8-24DC-4559-BEC6-08C739489F0D")]
    [HealthCheck("VideoOutputManagerService", "Video Output Manager", "internalservice", "Internal Services", HealthCheckState.unknown)]
    [EventPublisher("Configuration/ConfigurationChanged")]
    [EventPublisher("System/InstancesUpdated")]
    public partial class VideoOutputManagerService : BaseService, IVideoOutputManager, IEventSubscribers
    {
        public VideoOutputManagerService()
        {
        }

        #region Service Overrides

        /// <summary>
        /// CreateVideoOutput calls this with (false, true) and treats false as failure. This
        /// override always returns true, so that check always passes.
        /// </summary>
        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
        {
            return true;
        }

        public override bool Initialize()
        {
            return true;
        }

        public override void Shutdown()
        {
        }

        public override List<PropertyDescription> GetProperties(PropertyNameList propertyNames, bool includePropertyAttribute)
        {
            return null;
        }

        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            return null;
        }

        public override List<PropertyDescription> ReloadProperties(PropertyNameList propertyNames)
        {
            return null;
        }

        public override List<PropertyDescription> SaveProperties(PropertyNameList propertyNames)
        {
            return null;
        }

        protected override PropertyInfo GetPropertyInfo(string propertyName, string alternatePropertyName, out object instance)
        {
            instance = null;
            return null;
        }

        public override string[] GetInstanceNames(string componentName)
        {
            return null;
        }

        public override bool IsComponentValid(string alternatePropertyName)
        {
            return true;
        }

        public override void ExportConfiguration(System.IO.StreamWriter writer, bool memory)
        {
        }

        public override bool Validate()
        {
            return true;
        }

        public int Start(string identifier, string ip, int port)
        {
            return 0;
        }

        public bool Stop(int sessionId)
        {
            return true;
        }

        #endregion

        #region Events

        #region P2P Connection Events

        /// <summary>
        /// Called when the system indicates that a CPU has started.
        /// </summary>
        /// <param name="sender">The sender of the CPU start event.</param>
        /// <param name="topicName">The topic name for which the event callback is invoked.</param>
        /// <param name="e">The event args.</param>
        [EventSubscriber("System/BoardStarted")]
        public void OnCpuStart(Object sender, string topicName, EventArgs e)
        {

        }

        /// <summary>
        /// Called when the system indicates that a CPU has stopped.
        /// </summary>
        /// <param name="sender">The sender of the CPU stop event.</param>
        /// <param name="topicName">The topic name for which the event callback is invoked.</param>
        /// <param name="e">The event args.</param>
        [EventSubscriber("System/BoardStopped")]
        public void OnCpuStop(Object sender, string topicName, EventArgs e)
        {
        }


        /// <summary>
        /// RTSP events callback.
        /// </summary>
        /// <param name="sender">Who sent the event.</param>
        /// <param name="topicName">The topic name for which the event callback is invoked.</param>
        /// <param name="e">The event args.</param>
        [EventSubscriber("RTSP/StreamLiveness")]
        public void OnRtspStreamLiveness(Object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Called when the system indicates IP change event.
        /// </summary>
        /// <param name="sender">The sender of the IP change event.</param>
        /// <param name="topicName">The topic name for which the event callback is invoked.</param>
        /// <param name="e">The event args.</param>
        [EventSubscriber("System/IpChange")]
        public void OnIpChanged(Object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Called when the system indicates decoder stall event.
        /// </summary>
        /// <param name="sender">The sender of the decoder stall event.</param>
        /// <param name="topicName">The topic name for which the event callback is invoked.</param>
        /// <param name="e">The event args.</param>
        [EventSubscriber("VideoOutput/DecoderStalled")]
        public void OnDecoderStall(Object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Called when the system indicates decoder/P2P connection state change event.
        /// </summary>
        /// <param name="sender">The sender of the connection state change event.</param>
        /// <param name="topicName">The topic name for which the event callback is invoked.</param>
        /// <param name="e">The event args.</param>
        [EventSubscriber("VideoOutput/ActiveConnStateChanged")]
        public void OnActiveConnectionStateChange(Object sender, string topicName, EventArgs e)
        {
            
        }
        #endregion

        #endregion

        #region Exported Methods
        #region Component Interface Defintions

        /// <summary>
        /// Only host entries are considered, and the first one whose GlobalId equals id is
        /// returned. Non-host entries are skipped even when their GlobalId matches, and null is
        /// returned when no host entry matches.
        /// </summary>
        public IVideoOutput GetVideoOutput(Int32 id)
        {
            foreach (VideoOutputBase p in VideoOutputBaseList)
            {
                if (p.IsHost == false)
                    continue;
                if (p.GlobalId == id)
                {
                    return (IVideoOutput)p;
                }
            }
            return null;
        }

        #endregion


        /// <summary>
        /// Gets the video output count
        /// </summary>
        [PropertyAttribute(
          ComponentAttributeName = "#.count",
          IsPublic = false,
          ReadAccess = 4,
          HttpServiceName = "media",
          IsExportable = false,
          ServiceName = "VideoOutputManagerService",
          IsCodeDefined = true
        )]
        public int Count
        {
            get
            {
                // Counts every entry with a non-null BoardId, whether it is a host or not. For
                // example, three entries where one has a null BoardId give 2.
                int Cnt = 0;
                foreach (VideoOutputBase p in VideoOutputBaseList)
                {
                    if (p.BoardId != null)
                        Cnt++;
                }
                return Cnt;
            }
        }

        /// <summary>
        /// Gets the capability
        /// </summary>
        [PropertyAttribute(
          ComponentAttributeName = "#.changeanalogformatsupported",
          IsPublic = false,
          ReadAccess = 4,
          HttpServiceName = "media",
          IsExportable = false,
          ServiceName = "VideoOutputManagerService",
          IsCodeDefined = true
        )]
        public bool ChangeAnalogFormatSupported
        {
            get
            {
                // This is a fixed capability flag, and it is reported as true whatever the board.
                return true;
            }
        }

        /// <summary>
        /// On X42 -> VideoOutput0 requires 4 * 32 MB = 128 MB for background buffers + 16 MB for Motion Jpeg + 8 MB for H.264 Dma nodes = 152 MB
        /// On X41 -> VideoOutput0 requires  6 * 32 MB = 192 MB for background buffers + 32 MB for Motion Jpeg + 8 MB for H.264 Dma nodes = 232 MB
        ///        -> VideoOutput1 requires  6 * 32 MB = 192 MB for background buffers + 32 MB for Motion Jpeg + 8 MB for H.264 Dma nodes = 232 MB
        /// </summary>
        [PropertyAttribute(
          ComponentAttributeName = "#.enableh264dma",
          ReadAccess = 4,
          HttpServiceName = "media",
          ServiceName = "VideoOutputManagerService",
          IsCodeDefined = true
        )]
        public bool EnableH264Dma
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        #endregion //Exported Methods

        #region Member Functions
        /// <summary>
        /// The context must be an L2Message. Any other type makes the as-cast give null, and the
        /// next line then throws NullReferenceException. The order matters: the database step
        /// first, then decoders, connection and text. If that second step fails, the output is
        /// removed and no InstancesUpdated event is published.
        /// </summary>
        private void SetupVideo(object context, bool isNew)
        {
            Log.Notice("SetupVideo entered");
            L2Message l2message = context as L2Message;
            // The board is identified by the sender's CPU, link and sub-address, with the
            // sub-address cast to L2_ADDRESS. RemoveVideo builds the id the same way, so both
            // resolve the same board for the same sender.
            BoardInfoBoard BoardId = new BoardInfoBoard(l2message.FromCpu, l2message.FromLink, (L2_ADDRESS)l2message.FromSub);

            if ((this.CreateVideoOutput(BoardId)) == true)
            {
                if (UpdateDecodersNConnections(BoardId) == false)
                {
                    RemoveVideoOutput(BoardId);
                    return;
                }
                // UpdateDecodersNConnections returns true only after CreateVideoDecoder has found
                // a host entry for this board. A matching host is therefore expected here, unless
                // the list changed in between.
                VideoOutputBase H = null;
                foreach (VideoOutputBase h in VideoOutputBaseList)
                {
                    if (h.IsHost && (h.BoardId == BoardId))
                    {
                        H = h;
                        break;
                    }
                }
                // The host's VideoOutput rebuilds its property list only after its decoders,
                // connection and text objects exist, so their properties can be included.
                H.m_VideoOutput.RefreshPropertyList();
                Log.Notice("New VideoOutput creation successful for {0}", BoardId);
                PublishEvent("System/InstancesUpdated");
            }
        }

        private void RemoveVideo(object context)
        {
            Log.Notice("Remove Video entered");
            // Same L2Message requirement as SetupVideo. The InstancesUpdated event below is
            // published even when no host entry matched the board.
            L2Message msg = context as L2Message;
            BoardInfoBoard BoardId = new BoardInfoBoard(msg.FromCpu, msg.FromLink, (L2_ADDRESS)msg.FromSub);

            RemoveVideoOutput(BoardId);
            PublishEvent("System/InstancesUpdated");
            Log.Notice("RemoveVideoOutput Successful");
        }

        #region Point To Point Implementation

        /// <summary>
        /// Returns false when the configuration cannot be read or processed, and true otherwise,
        /// including when the provider returns no model or a model without Config. On Connect it
        /// gathers the stored entries that name this board as host or client, and then hands them
        /// to the board's connections. On Disconnect it clears each of the board's connections
        /// whose name matches a stored entry.
        /// </summary>
        public bool UpdateP2PConnections(BoardInfoBoard boardId, P2PUpdateReason reason)
        {
            // Each map is keyed by object Name. If two objects share a name, the first one is kept
            // and later ones are ignored.
            Dictionary<string, IVideoOutputText> osds = new Dictionary<string, IVideoOutputText>();
            Dictionary<string, IVideoDecoder> dec = new Dictionary<string, IVideoDecoder>();
            Dictionary<string, IP2PMediaOutputConnection> p2p = new Dictionary<string, IP2PMediaOutputConnection>();

            foreach (VideoOutputBase videoOutputBase in this.VideoOutputBaseList)
            {
                // Only the first entry in VideoOutputBaseList with this BoardId is gathered, host
                // or not, because the break below stops the search.
                if (videoOutputBase.BoardId == boardId)
                {
                    foreach (IVideoOutputText osd in videoOutputBase.m_VideoOutputTextList)
                    {
                        if (!osds.ContainsKey(osd.Name))
                            osds.Add(osd.Name, osd);
                    }
                    foreach (IVideoDecoder decoder in videoOutputBase.m_VideoDecoderList)
                    {
                        if (!dec.ContainsKey(decoder.Name))
                            dec.Add(decoder.Name, decoder);
                    }
                    foreach (IP2PMediaOutputConnection conn in videoOutputBase.m_P2PMediaOutputConnectionList)
                    {
                        if (!p2p.ContainsKey(conn.Name))
                            p2p.Add(conn.Name, conn);
                    }
                    break;
                }
            }

            // configuration.Config starts empty and is created only when the first matching entry
            // is found. If nothing matches, it stays null, and the push step at the end is
            // skipped.
            DataModel configuration = new DataModel();
            try
            {
                // The model is read from the relative path with a second argument of 0, and the
                // using block disposes it on every exit, including the early return.
                using (DataModel model = this.Provider.Get(new Uri("/Device/P2PConnections/Connection", UriKind.Relative), 0))
                {
                    if (model != null && model.Config != null)
                    {
                        // A Config that is not an IList throws InvalidCastException here. That is
                        // caught below, and the method returns false.
                        IList list = (IList)model.Config;
                        if (list == null)
                        {
                            return false;
                        }

                        Log.Debug($"UpdateP2PConnectiontions reason={reason} list.Count={list.Count}");

                        for (int index = 0; index < list.Count; index++)
                        {
                            // Every element must be a P2PMediaOutputConnectionConfiguration, or
                            // the cast throws and the whole update returns false.
                            P2PMediaOutputConnectionConfiguration P2PMediaOutputConnection = (P2PMediaOutputConnectionConfiguration)list[index];
                            Log.Debug($"..P2PMediaOutputConnection={P2PMediaOutputConnection}");
                            switch (reason)
                            {
                                case P2PUpdateReason.Connect:
                                    // The host test and the client test add the entry in the same
                                    // way. Because of the else-if, an entry naming this board as
                                    // both host and client is still added only once.
                                    if ((P2PMediaOutputConnection.Host == boardId))
                                    {
                                        IList cfg = configuration.Config as IList;
                                        if (cfg == null)
                                        {
                                            configuration.Config = cfg = new List<P2PMediaOutputConnectionConfiguration>();
                                        }
                                        cfg.Add(P2PMediaOutputConnection);
                                    }
                                    else if ((P2PMediaOutputConnection.Client == boardId))
                                    {
                                        IList cfg = configuration.Config as IList;
                                        if (cfg == null)
                                        {
                                            configuration.Config = cfg = new List<P2PMediaOutputConnectionConfiguration>();
                                        }
                                        cfg.Add(P2PMediaOutputConnection);
                                    }
                                    break;
                                // Disconnect collects nothing; its work is done by the
                                // per-connection block below.
                                case P2PUpdateReason.Disconnect:
                                    break;
                            }
                            // The block below acts only on Disconnect, so on Connect it passes
                            // over every entry. It is also skipped entirely when boardId is null.
                            if (boardId != null)
                            {
                                # region P2PMediaOutputConnection
                                // A stored entry is matched to one of this board's connections by
                                // comparing its Name with the connection's Name.
                                if (p2p.ContainsKey(P2PMediaOutputConnection.Name))
                                {
                                    // Clear P2P connection if the reason is disconnect (and update GUI in response)
                                    if (reason == P2PUpdateReason.Disconnect)
                                    {
                                        Log.Debug($"UpdateP2PConnections: (P2P Clear State) 0x{P2PMediaOutputConnection.Host}:0x{P2PMediaOutputConnection.Client}");
                                        // The state is cleared first. The stored entry is
                                        // re-applied only if the connection then reports no
                                        // configuration through HaveConfiguration(false), and its
                                        // property description under
                                        // "/P2PMediaOutputConnection/<name>" is saved in either
                                        // case.
                                        p2p[P2PMediaOutputConnection.Name].ClearState(P2PMediaOutputConnection);
                                        if (!p2p[P2PMediaOutputConnection.Name].HaveConfiguration(false))
                                        {
                                            Log.Debug($"UpdateP2PConnections: (P2P SetConfiguration) 0x{P2PMediaOutputConnection.Host}:0x{P2PMediaOutputConnection.Client}");
                                            p2p[P2PMediaOutputConnection.Name].SetConfiguration(P2PMediaOutputConnection, null);
                                        }
                                        this.ProcPropertyList.GetPropertyDescription($"/P2PMediaOutputConnection/{P2PMediaOutputConnection.Name}").Save();
                                    }
                                }
                                #endregion
                            }
                        }

                        // Causes configuration to be loaded to hardware - i.e. if reason is connect and configuration exists above and 
                        // the configuration we just got exists set it, do nothing otherwise. Still must clear the configuration properly.
                        if (reason == P2PUpdateReason.Connect && (configuration.Config as IList) != null)
                        {
                            // Every connection of the board receives the whole collected list, not
                            // just its own entry, while lock_P2PMediaOutputConnectionList is held
                            // for reading.
                            Log.Debug($"UpdateP2PConnections: (GetQueryVideoSettingsResponse())");

                            using (lock_P2PMediaOutputConnectionList.ReadLock())
                            {
                                foreach (IP2PMediaOutputConnection conn in p2p.Values)
                                {
                                    conn.GetQueryVideoSettingsResponse(configuration.Config);
                                }
                            }
                        }
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                // Any failure, including the casts above, is logged, and the method returns false
                // rather than throwing.
                Log.Exception(e);
                return false;
            }
        }

        private void GetVideoOutputObjects(string alternatePropertyName, out IVideoOutput videoOutput, out IVideoDecoder videoDecoder, out IP2PMediaOutputConnection p2pConn, out IVideoOutputText osd)
        {
            videoOutput = null;
            videoDecoder = null;
            p2pConn = null;
            osd = null;
        }

        /// <summary>
        /// For each old entry whose host is not the local board, this finds the first
        /// VideoOutputBase with that BoardId and marks each of its connections for update by
        /// HardwareConnectionIndex. It then stores a fresh configuration for each. The stored
        /// fields are copied from template, not from the old entry; the old entry only decides
        /// which board's connections are affected.
        /// </summary>
        private void ConvertP2PConfig(IList OldConfigList, IList ConfigList, P2PMediaOutputConnectionConfiguration template)
        {
            Log.Debug($"ConvertP2PConfig()");

            // An empty old list returns before GetLocalBoardID is called.
            if (OldConfigList.Count == 0)
                return;

            BoardInfoBoard localhost = GetLocalBoardID();
            for (int index = 0; index < OldConfigList.Count; index++)
            {
                P2PMediaOutputConnectionConfiguration OldP2PMediaOutputConnection = (P2PMediaOutputConnectionConfiguration)OldConfigList[index];
                Log.Debug($"..OldP2PMediaOutputConnection={OldP2PMediaOutputConnection}");
                // Skip on localhost, which is accommodated by the base class
                if (OldP2PMediaOutputConnection.Host == localhost)
                    continue;

                foreach (VideoOutputBase videoOutputBase in this.VideoOutputBaseList)
                {
                    if (OldP2PMediaOutputConnection.Host == videoOutputBase.BoardId)
                    {
                        foreach (IP2PMediaOutputConnection conn in videoOutputBase.m_P2PMediaOutputConnectionList)
                        {
                            Log.Debug($"VideoOutputManagerService.ConvertP2PConfig: storing ({conn.Name})");
                            // The update flag and the configuration are held in separate tables,
                            // each with its own lock, and the two locks are taken one after the
                            // other.
                            lock (P2pConnsToBeUpdated)
                                P2pConnsToBeUpdated[conn.HardwareConnectionIndex] = true;
                            lock (P2pConnsConfig)
                            {
                                P2pConnsConfig[conn.HardwareConnectionIndex] = new P2PMediaOutputConnectionConfiguration();
                                P2pConnsConfig[conn.HardwareConnectionIndex].Host = template.Host;
                                P2pConnsConfig[conn.HardwareConnectionIndex].PhysicalPinPair = template.PhysicalPinPair;
                                P2pConnsConfig[conn.HardwareConnectionIndex].IsFreeze = template.IsFreeze;
                                P2pConnsConfig[conn.HardwareConnectionIndex].SdiLaneA = template.SdiLaneA;
                                P2pConnsConfig[conn.HardwareConnectionIndex].SdiLaneB = template.SdiLaneB;
                                // Crc32 is set to 0 instead of being copied from the template.
                                P2pConnsConfig[conn.HardwareConnectionIndex].Crc32 = 0;
                            }
                        }
                        break;
                    }
                }
            }
        }


        #endregion

        /// <summary>
        /// For every cached property description, PropertyOwner is set to "VideoOutput" if its
        /// PropertyName contains any listed name as a substring. For example, "Hue" would also
        /// match a name such as "OutputHue". Each description stops at its first matching name.
        /// </summary>
        private void SetPropertyOwner(PropertyNameList propertyNames)
        {
            /* Block to set 'PropertyOwner' attribute. */
            foreach (PropertyDescription propertyDescription in ProcPropertyList.EventPropertiesCache)
            {
                foreach (string propName in propertyNames.StringPropNames)
                {
                    if (propertyDescription.PropertyName.Contains(propName))
                    {
                        propertyDescription.Attribute.PropertyOwner = "VideoOutput";
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The result comes solely from InitializeDatabase(false, true), which in this class
        /// returns true. The board id takes no part in the outcome.
        /// </summary>
        private bool CreateVideoOutput(BoardInfoBoard BoardId)
        {
            if (InitializeDatabase(false, true) == false)
            {
                Log.Notice("Error RecreateVideoOutput");
                return false;
            }
            Log.Notice("VideoOutput created successfully");
            return true;
        }

        /// <summary>
        /// This works in two passes. The first, under the list lock, collects the host entries for
        /// the board and deregisters their four interface types from the device found by
        /// BoardId.ToString(). The second removes only those collected hosts whose CpuEnabled is
        /// set, so a host with CpuEnabled false is deregistered but stays in the list.
        /// </summary>
        private void RemoveVideoOutput(BoardInfoBoard BoardId)
        {
            Log.Notice("RemoveVideoOutput entered");
            List<VideoOutputBase> RemoveList = new List<VideoOutputBase>();
            lock (VideoOutputBaseList)
            {
                for (int index = 0; index < VideoOutputBaseList.Count; index++)
                {
                    VideoOutputBase H = (VideoOutputBase)VideoOutputBaseList[index];
                    if (H.IsHost && (H.BoardId == BoardId))
                    {
                        RemoveList.Add(H);
                        FluentDevice fluentDevice;
                        // Creation registers objects under DeviceName, which defaults to
                        // BoardId.ToString() only when it was empty. This lookup therefore finds
                        // the same device only when DeviceName has that value.
                        if (Devices.TryGetValue(H.BoardId.ToString(), out fluentDevice))
                        {
                            fluentDevice.DeregisterAll<IVideoOutput>();
                            fluentDevice.DeregisterAll<IVideoOutputText>();
                            fluentDevice.DeregisterAll<IVideoDecoder>();
                            fluentDevice.DeregisterAll<IP2PMediaOutputConnection>();
                        }
                    }
                }
            }
            lock (VideoOutputBaseList)
            {
                foreach (VideoOutputBase H in RemoveList)
                {
                    if (H.IsHost && H.CpuEnabled)
                        VideoOutputBaseList.Remove(H);
                }

            }
            Log.Notice("RemoveVideoOutput exited");
        }

        /// <summary>
        /// Runs the decoder step, the point-to-point step and the text step in that order, stopping
        /// with false at the first failure; SetupVideo then removes the output. The remote CPU data
        /// is looked up for the board at its IO sub-address, and a blank BoardInfoBoardCpuInfo
        /// stands in when none is found. Exceptions from the steps are not caught here.
        /// </summary>
        private bool UpdateDecodersNConnections(BoardInfoBoard BoardId)
        {
            // StreamType and Codecs change based on settings in the UI
            // so taking the RemoteCpu Info from StaticSettings
            BoardInfoBoardCpuInfo RemoteInfo = BoardInfoBoardCpuInfo.GetCpuInfo(new BoardInfoBoard(BoardId.Cpu, BoardId.MacAddress, L2_ADDRESS.IO));
            if (RemoteInfo == null)
            {
                RemoteInfo = new BoardInfoBoardCpuInfo();
                Log.Notice("Known Board Not Found");
            }

            if (CreateVideoDecoder(BoardId) == false)
                return false;

            if (CreateP2PVideoConnection(BoardId) == false)
                return false;

            if (CreateVideoOutputText(BoardId) == false)
                return false;

            foreach (VideoOutputBase H in VideoOutputBaseList)
            {
                if ((H != null) && H.IsHost && (H.BoardId == BoardId) && (H.RemoteCpu != null))
                {
                    // In destination mode, the host's RemoteCpu takes the looked-up Type, SubType
                    // and CPUVersion whenever any of the three differ. It is then handed to the
                    // remote-CPU record registered for this service, if that record exists.
                    if ((P2P_MODE == P2P_DESTINATION) && (RemoteInfo != null))
                    {
                        if ((H.RemoteCpu.Type != RemoteInfo.Type) || (H.RemoteCpu.SubType != RemoteInfo.SubType) ||
                        (H.RemoteCpu.CPUVersion != RemoteInfo.CPUVersion))
                        {
                            H.RemoteCpu.Type = RemoteInfo.Type;
                            H.RemoteCpu.SubType = RemoteInfo.SubType;
                            H.RemoteCpu.CPUVersion = RemoteInfo.CPUVersion;
                        }
                        BoardInfoRemoteCpuServices remoteCpu = BoardInfoRemoteCpuServices.GetRemoteCpu(BoardId, "VideoOutputManagerService");
                        if (remoteCpu != null)
                        {
                            remoteCpu.RemoteCpu = H.RemoteCpu;
                        }
                    }
                    // Only hosts still flagged NotInitialised go on to the CPU-type check and the
                    // additional-setup callback.
                    if (H.NotInitialised == false)
                        continue;
                    if (IgnoreVideoCpu(H.RemoteCpu.Type, H.RemoteCpu.SubType) == true)
                    {
                        Log.Notice("RemoteCpu is the same as LocalCpu Type - {0} ({1})", H.RemoteCpu.Name, H.RemoteCpu.Type);
                        continue;
                    }
                    // OnAdditionalLocalSetup is invoked only when a handler is attached, once per
                    // qualifying host, with this service and that host as arguments.
                    if (OnAdditionalLocalSetup != null)
                    {
                        OnAdditionalLocalSetup(this, H);
                    }
                }
            }
            // The configuration row is saved under the board's string form, and only after all
            // three creation steps have succeeded.
            StaticSettings.Save<string, ConfigurationData.ConfigurationDataRow>("Configurationdata", "Key", BoardId.ToString(), ConfigurationData.ConfigurationDataType, ConfigurationData.ConfigurationDataValue, null);
            return true;
        }
        
        private bool CreateVideoDecoder(BoardInfoBoard BoardId)
        {
            // With no host entry for the board, this returns false, and that failure propagates
            // back to SetupVideo.
            VideoOutputBase H = null;
            foreach (VideoOutputBase h in VideoOutputBaseList)
            {
                if (h.IsHost && (h.BoardId == BoardId))
                {
                    H = h;
                    break;
                }
            }
            if (H == null)
            {
                Log.Notice("VideoOutputBase not found");
                return false;
            }
            // list gathers every host entry for the board under the lock, in list order. Each
            // position in it is later paired with the decoder at the same position.
            List<VideoOutputBase> list = new List<VideoOutputBase>();
            VideoOutputBase videoOutputBase = null;
            lock (VideoOutputBaseList)
            {
                for (int index = 0; index < VideoOutputBaseList.Count; index++)
                {
                    VideoOutputBase V = (VideoOutputBase)VideoOutputBaseList[index];
                    if (V.IsHost && V.BoardId == BoardId)
                        list.Add(V);
                }
            }

            // BeginUpdate is paired with the EndUpdate in the finally block, so early returns and
            // exceptions below still end the update.
            ProcPropertyList.BeginUpdate();
            try
            {

            // Setup for the local board
            videoOutputBase = list[0];
            if (H.InstanceInitialized == false)
            {
                H.InstanceInitialized = true;
            }
            H.VideoOutputId = videoOutputBase.VideoOutputId;
            H.OutputConnector = videoOutputBase.OutputConnector;
            H.FirmwareVersion = videoOutputBase.FirmwareVersion;
            H.ResetTimeout = videoOutputBase.ResetTimeout;

            /* Specific to codecs */
            if (H.RemoteCpu.Codecs == String.Empty)
                H.RemoteCpu.Codecs = VideoCodecs.ToString(VideoCodec.Cxp);
            // An empty codec string has just been replaced by the Cxp codec text. "0x" is prefixed
            // to the whole string before splitting, so only the first element carries it; for
            // example, "a,b,c,d" becomes "0xa", "b", "c", "d".
            String[] FwCodecs = ("0x" + H.RemoteCpu.Codecs).Split(',');
            UInt32[] FwCodecList = CodecList.ParseAll(FwCodecs);
            // The parsed values must form a non-empty, even-length sequence of (codec, bit field)
            // pairs. For example, four values give two VideoCodecDeviceOutput entries. In
            // destination mode the existing list is not cleared first, so new entries are appended
            // to what is already there.
            if ((FwCodecList != null) && (FwCodecList.Length > 0) && (FwCodecList.Length % 2 == 0))
            {
                if (P2P_MODE != P2P_DESTINATION)
                {
                    H.DeviceVideoCodecList.Clear();
                }
                for (int index = 0; index < FwCodecList.Length; index += 2)
                {
                    VideoCodecDeviceOutput vInfo = new VideoCodecDeviceOutput(FwCodecList[index], FwCodecList[index + 1]);
                    H.DeviceVideoCodecList.Add(vInfo);
                    Log.Notice("DeviceVideoCodec Info - Codec {0:X} ({1}), BitField {2:X}", vInfo.Codec, VideoCodecs.GetVideoCodec(vInfo.Codec), vInfo.Detail);
                }
            }
            else
            {
                Log.Notice("Board FwCodec List is Null");
            }
            lock (VideoOutputBaseList)
            {
                // h264decind and h264encind count H264 decoders across all host entries in the
                // loop. They set the input connector and decoder input of each H264 decoder.
                int h264decind = 0; int h264encind = 0;
                for (int index = 0; index < list.Count; index++)
                {
                    VideoOutputBase V = (VideoOutputBase)list[index];
                    // Entry i uses decoder i from its own list. An entry with no decoders ends the
                    // loop, while an entry with fewer than i+1 decoders makes the whole method
                    // return false.
                    if ((V.m_VideoDecoderList == null) || (V.m_VideoDecoderList.Count < 1))
                    {
                        // No decoders are defined for this board so let's leeave.
                        break;
                    }
                    if ((V.m_VideoDecoderList == null) || (V.m_VideoDecoderList.Count > index) == false)
                    {
                        Log.Error("m_VideoDecoderList is not defined");
                        return false;
                    }
                    VideoDecoder dec = (VideoDecoder)V.m_VideoDecoderList[index];

                    // Scale the  Maximum Vertical Resolution as specified by x42 firmware
                    dec.MaximumHorizontalResolution = V.MaximumHorizontalResolution;
                    dec.MaximumVerticalResolution = V.MaximumVerticalResolution;
                    // A stored resolution of 1 is replaced by 1280 horizontally and 720
                    // vertically. Any other value passes through unchanged.
                    if (dec.MaximumHorizontalResolution == 1)
                        dec.MaximumHorizontalResolution = 1280;
                    if (dec.MaximumVerticalResolution == 1)
                        dec.MaximumVerticalResolution = 720;

                    Log.Notice("Decoder {0} AvailableCount (Before Update) = {1} {2} {3}", index, V.MaximumVideoChannels, V.MaximumHorizontalResolution, V.MaximumVerticalResolution);

                    if (IsCodecEnabled(H.DeviceVideoCodecList, VideoCodec.H264) == false)
                    {
                        Log.Notice("VC_TYPE_H264 not enabled on this board.");
                    }
                    if (IsCodecEnabled(H.DeviceVideoCodecList, VideoCodec.Mpeg4) == false)
                    {
                        Log.Notice("VC_TYPE_MPEG4 not enabled on this board.");
                    }
                    if (IsCodecEnabled(H.DeviceVideoCodecList, VideoCodec.Theora) == false)
                    {
                        Log.Notice("VC_TYPE_THEORA not enabled on this board.");
                    }

                    /* Specific to device instance extraction */
                    DeviceInstancePropertyList deviceInstancePropertyList = new DeviceInstancePropertyList();

                    // Servicing P2P conditions, first P2P destination
                    if (P2P_MODE == P2P_DESTINATION)
                    {
                        // In destination mode no connection object is added at this point.
                        Log.Notice("P2P - Destination VideoDecoder doing nothing for now");
                    }
                    else
                    {
                        // Now P2P source
                        if (P2P_MODE == P2P_SOURCE)
                        {
                            // In source mode, every pass of this loop adds a new connection to the
                            // entry, hosted on H's board and owned by "System".
                            // CreateP2PVideoConnection later uses the first connection in that
                            // list.
                            P2PMediaOutputConnection p2p = new P2PMediaOutputConnection();
                            p2p.RefreshPropertyList();
                            p2p.Host = H.BoardId;
                            V.m_P2PMediaOutputConnectionList.Add(p2p);
                            Log.Notice("P2P - Source P2PMediaOutputConnection added");
                            p2p.OwnerName = "System";
                        }
                    }

                    /* Now start the device init and push the config parameters */
                    Log.Notice("Initializing {0}", ((global::Ion.Framework.IProperties)dec).Name);
                    Log.Notice("Setting Owner {0}", V.Name);
                    // The decoder's owner must be set before OwnerName, the input-connector owner
                    // and RefreshPropertyList, since those steps follow from it.
                    dec.Owner = V;
                    Log.Notice("Done Setting Owner {0}", V.Name);
                    // Setting the ownerName for the decoder after creation - setting the owner name will make RegisterManager
                    // persist the input connector from the database
                    dec.OwnerName = V.InstanceName + ".inputconnector";
                    dec.H264DecoderInputConnectors.SetOwner(dec);
                    Log.Notice("Done Setting Owner ({0}) {1} {2}", ((global::Ion.Framework.IProperties)dec).Name, V.Name, dec.Owner);
                    dec.RefreshPropertyList();

                    // For example, in source mode two H264 decoders get connectors DDR0 and DDR1
                    // with inputs 0 and 1. In destination mode they get DDR0 and DDR1, but both
                    // have input 0, because h264decind is not advanced.
                    if (((global::Ion.Framework.IProperties)dec).Name == "H264Decoder")
                    {
                        dec.InputConnector = ("DDR" + h264encind);
                        dec.DecoderInput = h264decind;
                        if (P2P_MODE != P2P_DESTINATION)
                        {
                            h264decind++;
                        }
                        dec.RemoteCpu = H.RemoteCpu;
                        h264encind++;
                    }

                    ((global::Ion.Framework.IProperties)dec).Name = ((global::Ion.Framework.IProperties)dec).Name;
                    ((global::Ion.Framework.IProperties)dec).InstanceName = ((global::Ion.Framework.IProperties)dec).InstanceName + dec.Index;
                    ((global::Ion.Framework.IProperties)dec).InstanceAlternateName = ((global::Ion.Framework.IProperties)dec).InstanceAlternateName + ((global::Ion.Framework.IProperties)dec).InstanceName;
                    ((global::Ion.Framework.IProperties)dec).AlternateName = ((global::Ion.Framework.IProperties)dec).AlternateName + ((global::Ion.Framework.IProperties)dec).InstanceName;


                    ((global::Ion.Services.Media.Data.VideoDecoder)dec).RegisterAll();
                    ((global::Ion.Services.Media.Data.VideoDecoder)dec).InitializeDatabase(false, true);
                    ((global::Ion.Services.Media.Data.VideoDecoder)dec).Validate();
                    // By this point, dec.Index has been appended to InstanceName, and the new
                    // InstanceName has been appended to both alternate names. For example,
                    // "H264Decoder" with Index 2 becomes "H264Decoder2". The decoder was then
                    // registered, its database was initialised and it was validated, in that
                    // order.
                    Log.Notice("{0} (#1) Created (after database operation) {2} with name '{3}'", ((global::Ion.Framework.IProperties)dec).Name, V.Instance, dec.Index, V.Name);
                    FluentDevice fluentDevice;
                    if (V.DeviceName.Length == 0)
                        V.DeviceName = V.BoardId.ToString();
                    // The decoder is registered under its Name followed by its Index, and H264 and
                    // MJPEG decoders are also registered under their codec-specific interfaces. A
                    // missing device throws, and the exception leaves through SetupVideo without
                    // the output being removed.
                    if ((Devices.TryGetValue(V.DeviceName, out fluentDevice) == true) && (fluentDevice != null))
                    {
                        string decName = ((global::Ion.Framework.IProperties)dec).Name + dec.Index;
                        fluentDevice.Register(decName, (IVideoDecoder)dec);
                        dec.ResetTimeout = V.ResetTimeout;
                        if (((global::Ion.Framework.IProperties)dec).Name == "H264Decoder")
                        {
                            fluentDevice.Register(decName, (IVideoH264)dec);
                        }
                        else if (((global::Ion.Framework.IProperties)dec).Name == "MJPEGDecoder")
                        {
                            fluentDevice.Register(decName, (IVideoJpeg)dec);
                        }
                    }
                    else
                    {
                        throw new Exception(string.Format("VideoOutputManagerService: Failed to register Decoder {0}", V.DeviceName));
                    }
                    // Outside destination mode, all eight naming variants of the decoder are
                    // queued for a property rebuild. The list is created on first use.
                    if (P2P_MODE != P2P_DESTINATION)
                    {

                        Log.Notice("{0}:{1} (#1) Assigning Rebuild Properties for {2}", ((global::Ion.Framework.IProperties)dec).Name, V.Instance, dec.PropertyName);
                        if (RebuildPropertyList == null)
                            RebuildPropertyList = new PropertyNameList();
                        RebuildPropertyList.Add(((global::Ion.Framework.IProperties)dec).Name, true);
                        RebuildPropertyList.Add(((global::Ion.Framework.IProperties)dec).InstanceName, true);
                        RebuildPropertyList.Add(((global::Ion.Framework.IProperties)dec).AlternateName, true);
                        RebuildPropertyList.Add(((global::Ion.Framework.IProperties)dec).InstanceAlternateName, true);
                        RebuildPropertyList.Add(((global::Ion.Framework.IProperties)dec).PropertyName, true);
                        RebuildPropertyList.Add(((global::Ion.Framework.IProperties)dec).PropertyAlternateName, true);
                        RebuildPropertyList.Add(((global::Ion.Framework.IProperties)dec).InstancePropertyName, true);
                        RebuildPropertyList.Add(((global::Ion.Framework.IProperties)dec).InstancePropertyAlternateName, true);
                    }

                    Log.Notice("{0} Index={1} AvailableCount (After Update) = {2} {3} {4}", InstanceName, dec.Index, V.MaximumVideoChannels, V.MaximumHorizontalResolution, V.MaximumVerticalResolution);

                    Log.Debug("*** AT T2 ENABLE HARDWARE");
                    if (((global::Ion.Framework.IProperties)dec).Name == "H264Decoder")
                    {
                        Log.Debug("H264Decoder Frame Info at T2 Remote={0} TickCount={1} H0={2},H1={3},V0={4},V1={5},B0={6},B1={7},C0={8},C1={9},D0={10},D1={11},P0={12},P1={13}", ((VideoH264)dec).FrameInfoRemote, ((VideoH264)dec).FrameInfoTickCount, ((VideoH264)dec).AvailableH264HorizontalResolutions, ((VideoH264)dec).AvailableHDH264HorizontalResolutions, ((VideoH264)dec).AvailableH264VerticalResolutions, ((VideoH264)dec).AvailableHDH264VerticalResolutions, ((VideoH264)dec).AvailableH264Frames, ((VideoH264)dec).AvailableHDH264Frames, ((VideoH264)dec).MaximumH264Frames, ((VideoH264)dec).MaximumHDH264Frames, ((VideoH264)dec).AvailableH264Bitrates, ((VideoH264)dec).AvailableHDH264Bitrates, ((VideoH264)dec).MaximuH264Pixels, ((VideoH264)dec).MaximuHDH264Pixels);
                    }

                    // Receives this decoder's own input number, undoing the increment above for
                    // H264 decoders. The log inside reads frame info only from H264 decoders.
                    if (dec.GetCodecInfoResponse(h264decind - (((((global::Ion.Framework.IProperties)dec).Name == "H264Decoder") && (P2P_MODE != P2P_DESTINATION)) ? 1 : 0)))
                    {
                        // This is logged only when GetCodecInfoResponse returns true. For the
                        // first H264 decoder in source mode, the call received 0, because
                        // h264decind had already been raised to 1 and the expression subtracts
                        // that step back.
                        Log.Debug("*** POST DYNAMIC CONFIG PROPERTIES ** Enable hardware TickCount-{0} RC {1} {2} {3} 0x{4:X} {5} {6} {7} 0x{8:X}",
                            (dec as VideoH264)?.FrameInfoTickCount,
                            (dec as VideoH264)?.FrameInfoRemote,
                            H.RemoteCpu.IpAddress, H.RemoteCpu.Type, H.RemoteCpu.Type,
                            H.RemoteCpu.SubType, H.RemoteCpu.CPUVersion, H.RemoteCpu.CpuStatus, H.RemoteCpu.Codecs);
                    }
                    else
                    {
                        Log.Debug("Dynamic Hardware Config logic did not execute");
                    }

                    /* Device Instance Property List update */
                    deviceInstancePropertyList = new DeviceInstancePropertyList();
                    // The device instance list for the board names the decoder and its companion
                    // property groups. A decoder name outside the three handled here makes the
                    // method return false, and EndUpdate still runs.
                    deviceInstancePropertyList.BoardId = BoardId;
                    deviceInstancePropertyList.Name = "DeviceInstanceList";
                    if (((global::Ion.Framework.IProperties)dec).Name == "H264Decoder")
                    {
                        deviceInstancePropertyList.DeviceVideoList.Add("H264Decoder" + dec.Index);
                        deviceInstancePropertyList.DeviceVideoList.Add("H264DecoderInputConnectors");
                    }
                    else if (((global::Ion.Framework.IProperties)dec).Name == "MJPEGDecoder")
                    {
                        deviceInstancePropertyList.DeviceVideoList.Add("MJPEGDecoder" + dec.Index);
                        deviceInstancePropertyList.DeviceVideoList.Add("MJPEGDecoderInputConnectors");
                        deviceInstancePropertyList.DeviceVideoList.Add("MJPEGDecoderParameters");
                    }
                    else if (((global::Ion.Framework.IProperties)dec).Name == "VideoDecoder")
                    {
                        deviceInstancePropertyList.DeviceVideoList.Add("VideoDecoder" + dec.Index);
                        deviceInstancePropertyList.DeviceVideoList.Add("InputConnectors");
                    }
                    else
                    {
                        Log.Notice("CL950 Not Supported");
                        return false;
                    }
                    // Instances is cleared through its property description before it is set to
                    // "Master", and the list is then saved.
                    deviceInstancePropertyList.GetPropertyDescription("Instances").SetValue((object)string.Empty);
                    deviceInstancePropertyList.Instances = "Master";
                    deviceInstancePropertyList.Save();
                    Log.Notice("VideoDecoder (#{0}) RemoteCpu.IpAddress {1} ", dec.Index, H.RemoteCpu.IpAddress);
                    Log.Notice("VideoDecoder {0} at {1} updated", ((global::Ion.Framework.IProperties)V.m_VideoDecoderList[index]).Name, index);
                }
            }
            }
            finally
            {
                // EndUpdate runs on every exit, including early returns and exceptions.
                ProcPropertyList.EndUpdate();
            }
            return true;
        }

        #region Point To Point Operations

        private bool CreateP2PVideoConnection(BoardInfoBoard BoardId)
        {
            Log.Diagnostic($"VideoOutputManagerService.CreateP2PVideoConnection()");

            // With P2P_MODE below 1, there is nothing to create, and the step counts as a success.
            if (P2P_MODE < 1)   // no p2p installed, skip
                return true;

            VideoOutputBase H = null;
            lock (VideoOutputBaseList)
            {
                foreach (VideoOutputBase h in VideoOutputBaseList)
                {
                    if (h.IsHost && (h.BoardId == BoardId))
                    {
                        H = h;
                        break;
                    }
                }
            }
            if (H == null)
                return false;

            // The first connection in the host's list is used. In source mode, CreateVideoDecoder
            // has just added it. Hosts that are already initialised return true before anything
            // else is changed.
            IP2PMediaOutputConnection conn = H.m_P2PMediaOutputConnectionList[0];
            if (H.NotInitialised == false)
                return true;

            string instanceAlternateName = null;
            // Destination mode takes its instance name through the ref argument, while source mode
            // loads the stored configuration and leaves instanceAlternateName null.
            if (P2P_MODE == P2P_DESTINATION)
            {
                // The call to SetInstanceNameDestination() will SetOwner() this conn to itself, which will then load its configuration from the database!
                conn.SetInstanceNameDestination(BoardId, ref instanceAlternateName);
            }
            else
            {
                conn.LoadConfiguration(initializeDatabase);
            }

            conn.RemoteCpu = H.RemoteCpu;

            // For example, BaseName "Out" in source mode, with a service InstanceName of "Svc",
            // gives "Out.Svc". A destination name returned by SetInstanceNameDestination replaces
            // "Svc".
            conn.OwnerName = $"{H.BaseName}.{instanceAlternateName ?? this.InstanceName}";
            Log.Notice("VideoP2P - Source P2PMediaOutputConnection - Setting Owner {0}", H.Name);
            conn.Owner = H;
            conn.RefreshPropertyList();
            Log.Notice("VideoP2P - Source P2PMediaOutputConnection - Done Setting Owner {0}", H.Name);
            FluentDevice Dev;
            if (string.IsNullOrEmpty(H.DeviceName))
                H.DeviceName = H.BoardId.ToString();
            if ((Devices.TryGetValue(H.DeviceName, out Dev) == true) && (Dev != null))
            {
                // The registration key is read by reflection from the Name property of the
                // connection's concrete type. A missing device throws an IonException carrying the
                // media error code.
                string BaseName = conn.GetType().GetProperty("Name").GetValue(conn, null) as string;
                Dev.Register(BaseName, conn);
                Log.Notice("Registered P2PMediaOutputConnection with name {0}", conn.Name);
            }
            else
            {
                throw Ion.IonException.From(global::Ion.Services.Media.IonMediaServicesErrorCodes.FAILED_TO_REGISTER_MEDIA_VIDEP2POUTPUT, $"VideoOutputManagerService: Failed to get a FluentDevice for {H.DeviceName}");
            }

            Log.Notice("{0} Index=0 AvailableCount (After Update) = {1} {2} {3}", InstanceName, H.MaximumVideoChannels, H.MaximumHorizontalResolution, H.MaximumVerticalResolution);
            if (RebuildPropertyList == null)
            {
                RebuildPropertyList = new PropertyNameList();
            }

            DeviceInstancePropertyList deviceInstancePropertyList;
            // In destination mode, the board's instance list names the VideoP2P objects and marks
            // them as destination. For example, Index 1 gives "VideoP2P1" and "Destination1".
            if (P2P_MODE == P2P_DESTINATION)
            {
                Log.Diagnostic($"P2P VideoOutputManagerService.CreateP2PVideoConnection() setting to destination");

                deviceInstancePropertyList = new DeviceInstancePropertyList();
                deviceInstancePropertyList.BoardId = BoardId;
                deviceInstancePropertyList.Name = "DeviceInstanceList";
                deviceInstancePropertyList.DeviceVideoList.Add("VideoP2P" + H.Index);
                deviceInstancePropertyList.DeviceVideoList.Add("VideoP2PInputConnectors");
                deviceInstancePropertyList.GetPropertyDescription("Instances").SetValue((object)String.Empty);
                deviceInstancePropertyList.Instances = "Destination" + H.Index;
                deviceInstancePropertyList.Save();
                Log.Notice("P2PMediaOutputConnection (#{0}) RemoteCpu.IpAddress {1} ", H.Index, H.RemoteCpu.IpAddress);
            }
            else
            {
                // In source mode, the configuration for this index is sent to the destination
                // first, and then the connection's names are queued for a rebuild.
                SendConfigurationToDestination(H.Index);

                RebuildPropertyList.Add(conn.Name, true);
                RebuildPropertyList.Add(conn.PropertyName, true);
                RebuildPropertyList.Add(conn.PropertyAlternateName, true);
                RebuildPropertyList.Add(conn.InstanceAlternateName, true);
                RebuildPropertyList.Add(conn.InstanceName, true);
                RebuildPropertyList.Add(conn.InstancePropertyName, true);
                RebuildPropertyList.Add(conn.InstancePropertyAlternateName, true);

                Log.Notice("VideoP2P - Assigning Rebuild Properties for {0}", conn.PropertyName);
                // PropertyName is split on commas. Each part is queued for a rebuild and added
                // once to VidP2pIOPropertyNameList, under its own lock.
                lock (lock_VidP2pIOPropertyNameList)
                {
                    foreach (string propertyName in conn.PropertyName.Split(','))
                    {
                        RebuildPropertyList.Add(propertyName, true);
                        if (!VidP2pIOPropertyNameList.Contains(propertyName))
                            VidP2pIOPropertyNameList.Add(propertyName);
                    }
                }
            }
            Log.Notice("{0} has {1} Rebuild Properties", conn.PropertyName, RebuildPropertyList.Count);

            // The diagnostics below read ControlSettingsList entries 0 to 3, so the list needs at
            // least four entries, or the indexing throws.
            Log.Notice("Post Control Settings Index={0} Count={1} Type={2}", H.Index, conn.ControlSettingsList.Count, conn.GetType().ToString());
            Log.Notice("ControlSettings[0] = Vdo={0} Res={1} Id={2} K={3} Size={4} T={5}", conn.ControlSettingsList[0].VideoSourceFlags, conn.ControlSettingsList[0].TransmissionModeResolution, conn.ControlSettingsList[0].FirmwareVideoControlId, conn.ControlSettingsList[0].VideoControlKey, conn.ControlSettingsList[0].FirmwareVideoControlSize, conn.ControlSettingsList[0].FirmwareVideoControlType);
            Log.Notice("ControlSettings[1] = Vdo={0} Res={1} Id={2} K={3} Size={4} T={5}", conn.ControlSettingsList[1].VideoSourceFlags, conn.ControlSettingsList[1].TransmissionModeResolution, conn.ControlSettingsList[1].FirmwareVideoControlId, conn.ControlSettingsList[1].VideoControlKey, conn.ControlSettingsList[1].FirmwareVideoControlSize, conn.ControlSettingsList[1].FirmwareVideoControlType);
            Log.Notice("ControlSettings[2] = Vdo={0} Res={1} Id={2} K={3} Size={4} T={5}", conn.ControlSettingsList[2].VideoSourceFlags, conn.ControlSettingsList[2].TransmissionModeResolution, conn.ControlSettingsList[2].FirmwareVideoControlId, conn.ControlSettingsList[2].VideoControlKey, conn.ControlSettingsList[2].FirmwareVideoControlSize, conn.ControlSettingsList[2].FirmwareVideoControlType);
            Log.Notice("ControlSettings[3] = Vdo={0} Res={1} Id={2} K={3} Size={4} T={5}", conn.ControlSettingsList[3].VideoSourceFlags, conn.ControlSettingsList[3].TransmissionModeResolution, conn.ControlSettingsList[3].FirmwareVideoControlId, conn.ControlSettingsList[3].VideoControlKey, conn.ControlSettingsList[3].FirmwareVideoControlSize, conn.ControlSettingsList[3].FirmwareVideoControlType);

            return true;
        }

        /// <summary>
        /// This holds the list lock for the whole pass and always returns true; a missing device
        /// throws instead. It relies on RebuildPropertyList having already been created by the
        /// decoder or point-to-point step, because it does not create the list itself.
        /// </summary>
        private bool CreateVideoOutputText(BoardInfoBoard boardId)
        {
            Log.Diagnostic(".CreateVideoOutputText() {0}", boardId);

            // StreamType and Codecs change based on settings in the UI
            // so taking the RemoteCpu Info from StaticSettings
            BoardInfoBoardCpuInfo remoteInfo = BoardInfoBoardCpuInfo.GetCpuInfo(new BoardInfoBoard(boardId.Cpu, boardId.MacAddress, L2_ADDRESS.IO));
            if (remoteInfo == null)
            {
                remoteInfo = new BoardInfoBoardCpuInfo();
                Log.Warning("CreateVideoOutputText(): Known Board cpu not found! {0}", boardId);
            }

            lock (VideoOutputBaseList)
            {
                foreach (VideoOutputBase H in VideoOutputBaseList)
                {
                    if ((H != null) && H.IsHost && (H.BoardId == boardId) && (H.RemoteCpu != null))
                    {
                        // This is the same destination-mode copy of Type, SubType and CPUVersion
                        // as in UpdateDecodersNConnections, and it runs before that one, since
                        // this step is called first.
                        if (P2P_MODE == P2P_DESTINATION && (H.RemoteCpu.Type != remoteInfo.Type || H.RemoteCpu.SubType != remoteInfo.SubType || H.RemoteCpu.CPUVersion != remoteInfo.CPUVersion))
                        {
                            H.RemoteCpu.Type = remoteInfo.Type;
                            H.RemoteCpu.SubType = remoteInfo.SubType;
                            H.RemoteCpu.CPUVersion = remoteInfo.CPUVersion;
                        }

                        if (H.NotInitialised == false)
                            continue;

                        foreach (VideoOutputTextBase textBase in H.m_VideoOutputTextList)
                        {
                            Log.Debug($"VideoOutputManagerService: VideoOutputTextBase: {textBase.Name}");

                            VideoOutputText text = new VideoOutputText();
                            // A text base that is not yet initialised gets this service as owner,
                            // with instance names taken from its plain names. An initialised one
                            // passes on its own owner, its instance names and its GlobalId.
                            if (textBase.InstanceInitialized == false)
                            {
                                text.Owner = this;
                                text.Name = textBase.Name;
                                text.AlternateName = textBase.AlternateName;
                                text.InstanceName = textBase.Name;
                                text.InstanceAlternateName = textBase.AlternateName;
                                text.InstanceInitialized = true;
                            }
                            else
                            {
                                text.Owner = textBase.Owner;
                                text.Name = textBase.Name;
                                text.AlternateName = textBase.AlternateName;
                                text.InstanceName = textBase.InstanceName;
                                text.InstanceAlternateName = textBase.InstanceAlternateName;
                                text.GlobalId = textBase.GlobalId;
                                text.InstanceInitialized = true;
                            }
                            // The board id, Id and device name are set before RegisterAll and
                            // LoadConfiguration, so both of those calls see them.
                            text.BoardId = boardId;
                            text.Id = textBase.Id;
                            text.DeviceName = H.DeviceName;
                            text.RegisterAll();
                            text.LoadConfiguration(initializeDatabase);
                            FluentDevice fluentDevice;
                            if (Devices.TryGetValue(H.DeviceName, out fluentDevice) == true && fluentDevice != null)
                            {
                                // Each text object is registered under the text base's Name as
                                // IVideoOutputText.
                                fluentDevice.Register<IVideoOutputText>(textBase.Name, text);
                            }
                            else
                            {
                                throw new Exception(string.Format("VideoOutputManagerService: Failed to get a FluentDevice for {0}", H.DeviceName));
                            }
                            if (P2P_MODE != P2P_DESTINATION)
                            {
                                // Each name is added only if it is not already present. The
                                // decoder path, by contrast, adds its names without this check.
                                if ((!RebuildPropertyList.ContainsProperty(text.Name)))
                                    RebuildPropertyList.Add(text.Name, true);
                                if ((!RebuildPropertyList.ContainsProperty(text.PropertyName)))
                                    RebuildPropertyList.Add(text.PropertyName, true);
                                if ((!RebuildPropertyList.ContainsProperty(text.PropertyAlternateName)))
                                    RebuildPropertyList.Add(text.PropertyAlternateName, true);
                                if ((!RebuildPropertyList.ContainsProperty(text.InstanceAlternateName)))
                                    RebuildPropertyList.Add(text.InstanceAlternateName, true);
                                if ((!RebuildPropertyList.ContainsProperty(text.InstanceName)))
                                    RebuildPropertyList.Add(text.InstanceName, true);
                                if ((!RebuildPropertyList.ContainsProperty(text.InstancePropertyName)))
                                    RebuildPropertyList.Add(text.InstancePropertyName, true);
                                if ((!RebuildPropertyList.ContainsProperty(text.InstancePropertyAlternateName)))
                                    RebuildPropertyList.Add(text.InstancePropertyAlternateName, true);
                            }
                            if (P2P_MODE == P2P_DESTINATION)
                            {
                                // In destination mode, the hardware event receives the board id
                                // followed by the two text property-group names.
                                VariantList dataList = new VariantList();
                                dataList.Add(boardId);
                                dataList.Add("VideoOutputText");
                                dataList.Add("VideoOutputTextInputConnectors");
                                Ion.Services.Media.Device.Service.SetInstanceNameForHardwareEvent(dataList);
                            }
                        }
                    }
                }
            }

            return true;
        }
        #endregion
        #endregion

        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return null;
        }
    }
}
