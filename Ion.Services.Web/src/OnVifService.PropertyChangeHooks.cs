/*
 * Answers replay media-attribute and recording-token queries, and keeps the service's in-memory
 * ONVIF configuration dictionaries in step with system events. Event handlers for IP,
 * configuration, PTZ status, component, video source and analytics engine changes add or remove
 * entries in collections such as m_VideoSources, m_VideoEncoders, m_VideoEncoders2, m_Ptzs, m_OSDs
 * and the audio and I/O dictionaries. They then rebind fixed profiles and reset the cached ONVIF
 * responses so later requests are answered from the new state. Names follow a colon-separated
 * source layout with dotted sub-components such as "<input>.h264_1". Registering a video source
 * adds its instance before its profiles, and unregistering reverses that order.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.UnitDiscovery;
using Ion.Services.Media;
using Ion.Services.Analytics.Common;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.DeviceIO;
using Ion.Services.Web.OnVif.Helper;
using Ion.Services.Web.OnVif.Media2.Common;
using Ion.Soap.Common;

#endregion

namespace Ion.Services.Web
{
    public partial class OnVifService : BaseService, IOnVifService, IOnVifServiceMedia, IOnVifServicePtz, IOnVifServiceRecording, IOnVifServiceIo, IOnVifServiceAnalytic
    {
        #region Replay service

        /// <summary>
        /// Returns at most one entry: the first event range of the token's component whose
        /// whole-second span contains the requested time and whose recording token matches. When
        /// nothing matches, the result is an empty array, not null.
        /// </summary>
        public MediaAttributes[] GetMediaAttributes(string recordingToken, DateTime time)
        {
            var mediaAttributes = new List<MediaAttributes>();

            // Truncates to whole seconds by dropping ticks modulo 10,000,000 (one second in 100 ns
            // ticks) and keeps Kind, e.g. 12:00:05.730 becomes 12:00:05.000.
            time = new DateTime(time.Ticks - time.Ticks % (10000000), time.Kind);

            // RemoveEmptyEntries means empty segments do not count, so "a::b:c:d" still yields
            // four items.
            string[] recTokenItems = recordingToken.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

            // Any other part count is reported as a SOAP receiver fault with an invalid-token
            // detail rather than as an empty result.
            if (recTokenItems.Length != 4)
            {
                throw new SoapException("GetMediaAttributes",
                                        SoapErrorCode.Receiver,
                                        SoapErrorSubCode.ActionNotSupported,
                                        SoapErrorSubSubCode.NoEntity,
                                        SoapFaultDetail.InvalidToken);
            }
            // For a token "a:b:c:d", the source "a:b" is used only in the log line, while "a:b:c"
            // is the key into m_EventVideoTimeRanges, so every token differing only in the fourth
            // part shares one range list.
            string cameraSource = string.Format("{0}:{1}", recTokenItems[0], recTokenItems[1]);
            string cmpntToken = string.Format("{0}:{1}:{2}", recTokenItems[0], recTokenItems[1], recTokenItems[2]);

            // Rebuilding and reading the ranges both happen inside m_LockEVTR, so other code
            // taking this lock never sees the list between the two steps.
            lock (this.m_LockEVTR)
            {
                // The ranges are rebuilt on every call for the board taken from the call context,
                // so the lookup below sees the current event state.
                VideoClipRangeBuilder.BuildEventVideoTimeRange(
                                        GetCurrentBoardIdFromCallContext(),
                                        this.m_EventVideoTimeRanges,
                                        null,
                                        null,
                                        null);

                var curentInputEventList = this.m_EventVideoTimeRanges[cmpntToken];

                // A null list for the component yields the empty result.
                if (curentInputEventList != null)
                {
                    foreach (var ranges in curentInputEventList)
                    {
                        // The start is truncated to the whole second in the same way as the
                        // requested time, so the comparison is made at one-second resolution.
                        DateTime startInputEventTime = new DateTime(ranges.StartEventResult.Time.Ticks - ranges.StartEventResult.Time.Ticks
                                                                   % (10000000), ranges.StartEventResult.Time.Kind);

                        // The end is rebuilt from its date and time parts down to the second,
                        // which drops sub-second ticks and leaves Kind unspecified. For start
                        // 10:00:00.4 and end 10:00:30.9, a request at 10:00:29 matches and one at
                        // 10:00:30 does not, because the end is exclusive.
                        DateTime endInputEventTime = new DateTime(ranges.EndEventResult.Time.Year, ranges.EndEventResult.Time.Month, ranges.EndEventResult.Time.Day,
                                                                                                  ranges.EndEventResult.Time.Hour, ranges.EndEventResult.Time.Minute, ranges.EndEventResult.Time.Second);

                        // The token check is needed because the list is shared by every recording
                        // token with the same first three parts; the comparison ignores case.
                        if (time >= startInputEventTime &&
                            time < endInputEventTime &&
                            string.Compare(ranges.RecordingToken, recordingToken, true) == 0)
                        {
                            // The video track is added first; the audio track is appended only
                            // when the range has one. From and Until below keep the untruncated
                            // event times.
                            var trackAttributes = new List<TrackAttributes>();

                            trackAttributes.Add(ConversionHelper.ConvertTrackAttribute(ranges.VideoTrackAttribute));
                            if (ranges.AudioTrackAttribute != null)
                            {
                                trackAttributes.Add(ConversionHelper.ConvertTrackAttribute(ranges.AudioTrackAttribute));
                            }
                            var mediaAttribute = new MediaAttributes
                            {
                                From = ranges.StartEventResult.Time,
                                Until = ranges.EndEventResult.Time,
                                RecordingToken = recordingToken,
                                TrackAttributes = trackAttributes.ToArray()
                            };

                            m_Logger.Log(TraceModule.TRACEMODULE_APP_FRAMEWORK,
                                                        TraceLevel.Default,
                                                        "GetMediaAttributes - recordingToken: " + recordingToken + ", source: " + cameraSource +
                                                        " - Video track: " + ranges.VideoTrackAttribute.TrackInformation.TrackToken +
                                                        " - Audio track: " + (ranges.AudioTrackAttribute != null ? ranges.AudioTrackAttribute.TrackInformation.TrackToken : "no audio"));

                            mediaAttributes.Add(mediaAttribute);
                            // Stopping at the first match caps the result at one entry even if
                            // later ranges also contain the time.
                            break;
                        }
                    }
                }
            }
            return mediaAttributes.ToArray();
        }

        public void RemoveSearchSession(string token)
        {

            // Removal runs under s_Lock, the same lock that guards the profile bindings in
            // OnAnalyticEngineRegistered.
            lock (s_Lock)
            {
                this.m_SearchSessions.Remove(token);
            }
        }


        /// <summary>
        /// Accepts three or four colon-separated parts, and empty parts count because no split
        /// options are given. Parts one and two form a source that must be a valid component, and
        /// part three must equal the system serial number ignoring case. The fourth part is not
        /// checked. For example, "x:y:SN1" passes against serial "sn1" when "x:y" is valid.
        /// GetMediaAttributes, by contrast, requires exactly four non-empty parts.
        /// </summary>
        public bool IsRecordingTokenValid(string recToken)
        {
            // check if the "source" exists => accessing the ServiceManager
            IServiceManager sm = ServiceManager.GetInstance();

            string[] recTokenItems = recToken.Split(':');
            if (recTokenItems.Length < 3 || recTokenItems.Length > 4)
                return false;

            string source = recTokenItems[0] + ":" + recTokenItems[1];
            if (!sm.IsComponentValid(source))
                return false;
            // check if the "serialnumber" matches the recorder
            var serialnumPropDesc = sm.GetPropertyDescription("system.serialnum");
            // Without a serial number property, every token is reported invalid.
            if (serialnumPropDesc == null)
                return false;
            if (string.Compare(recTokenItems[2], System.Convert.ToString(serialnumPropDesc.Value), true) != 0)
                return false;

            return true;
        }

        #endregion

        #region  MISC METHODS


        /// <summary>
        /// Gets a network interface supporting Wifi
        /// </summary>
        /// <returns>network interface instance</returns>

        public string IsWireless80211Supported()
        {
            // Holds the result; it stays null when no interface reports a wireless type.
            string netInstance = null;

            var sm = ServiceManager.GetInstance();
            // Scans each "networkinterface_" sub-component of "system" and reads its ".type"
            // property. When several interfaces are wireless, the last one visited is returned.
            sm.GetPropertySubComponentNames("system", "networkinterface_", true).ForEach(x =>
            {
                var itemtype = sm.GetPropertyDescription("system." + x + ".type");
                NetworkInterfaceType niType = NetworkInterfaceType.Unknown;
                // A type text that does not parse leaves niType at a value other than
                // Wireless80211, so that interface is skipped.
                Enum.TryParse(Convert.ToString(itemtype.Value), out niType);
                if (niType == NetworkInterfaceType.Wireless80211)
                {
                    netInstance = x;
                }
            });

            return netInstance;
        }

        /// <summary>
        /// Validates the web service information.
        /// </summary>
        ///
        /// <returns>
        /// True if this object is valid, false if not.
        /// </returns>

        public override bool Validate()
        {
            // No checks are made; the service always reports itself as valid.
            return true;
        }


        #endregion

        #region Propery Change Hooks

        /// <summary>
        /// Called when [ip change].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="topicName">Name of the topic.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        [EventSubscriber("System/IpChange")]
        public void OnIpChange(object sender, string topicName, EventArgs e)
        {
            // Only the cached GetNetworkInterfaces response is cleared. A discovery announcement
            // is then forced so the device is announced again after the address change.
            m_OnVifResponseCache.Reset(OnVifCommands.GetNetworkInterfaces);
            DiscoveryHelper.GetInstance().ForceAnnoncement();
        }

        /// <summary>
        /// Called when [configuration change].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="topicName">Name of the topic.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        [EventSubscriber("Configuration/ConfigurationChanged")]
        public void OnConfigurationChange(object sender, string topicName, EventArgs e)
        {
            // The whole response cache is cleared, then both the legacy profiles and the Media2
            // profiles are rebuilt from the media association.
            m_OnVifResponseCache.Reset();
            UpdateProfilesFromMediaAssociation();
            UpdateMediaProfilesFromMediaAssociation();
        }

        // a ptz node is registered; update the onvif part accordingly
        // HD-29874
        [EventSubscriber("Ptz/StatusChanged")]
        public void OnPtzStatusChanged(object sender, string topicName, EventArgs e) {
            // The event carries the video input token, a register flag and the protocol name. On
            // register, each fixed profile bound to that input gets the shared "<input>.ptz"
            // configuration with NodeToken "ptz.<protocol>", and UseCount rises once per profile.
            // Two matching fixed profiles therefore raise it by two.
            var eventArgs = (EventManagerArgs)e;
            var relatedVi = Convert.ToString(eventArgs["videoinput"]);
            var register = Convert.ToBoolean(eventArgs["register"]);
            var protocol = Convert.ToString(eventArgs["protocol"]);
            if (register) {
                foreach (var pr in this.m_Profiles) {
                    if (pr.VideoSourceConfiguration != null && pr.VideoSourceConfiguration.token == relatedVi && pr.@fixed) {
                        // The profile holds the same PTZConfiguration object stored in m_Ptzs, so
                        // the NodeToken and UseCount changes are visible through m_Ptzs as well.
                        pr.PTZConfiguration = this.m_Ptzs[string.Format("{0}.ptz", relatedVi)];
                        pr.PTZConfiguration.NodeToken = "ptz." + protocol;
                        pr.PTZConfiguration.UseCount++;
                    }
                }
                // Media2 profiles are handled the same way; their checks also require
                // Configurations and its VideoSource to be set.
                foreach (var pr in this.m_MediaProfiles) {
                    if (pr.Configurations != null && pr.Configurations.VideoSource != null && pr.Configurations.VideoSource.token == relatedVi && pr.@fixed) {
                        pr.Configurations.PTZ = this.m_Ptzs[string.Format("{0}.ptz", relatedVi)];
                        pr.Configurations.PTZ.NodeToken = "ptz." + protocol;
                        pr.Configurations.PTZ.UseCount++;
                    }
                }
            }
            else {
                // On unregister, each matching fixed profile lowers the shared count and drops its
                // PTZ reference. Profiles that are not fixed are left untouched in both branches.
                foreach (var pr in this.m_Profiles) {
                    if (pr.VideoSourceConfiguration != null && pr.VideoSourceConfiguration.token == relatedVi && pr.@fixed) {
                        pr.PTZConfiguration.UseCount--;
                        pr.PTZConfiguration = null;
                    }
                }
                foreach (var pr in this.m_MediaProfiles) {
                    if (pr.Configurations != null && pr.Configurations.VideoSource != null && pr.Configurations.VideoSource.token == relatedVi && pr.@fixed) {
                        pr.Configurations.PTZ.UseCount--;
                        pr.Configurations.PTZ = null;
                    }
                }
            }

            // Only the node and profile answers are invalidated, since these are the answers that
            // show PTZ bindings.
            m_OnVifResponseCache.Reset(OnVifCommands.GetNode);
            m_OnVifResponseCache.Reset(OnVifCommands.GetNodes);
            m_OnVifResponseCache.Reset(OnVifCommands.GetProfiles);
        }

        /// <summary>
        /// Reads the "added" and "removed" name lists and treats a missing list as empty. Each
        /// device category is then routed through ProcessInstanceUpdate with its name prefix and
        /// its add and remove actions.
        /// </summary>
        public void OnComponentsChange(object sender, string topicName, EventArgs e)
        {
            var eventArgs = (EventManagerArgs)e;
            List<string> added = eventArgs["added"] as List<string>;
            if (added == null)
                added = new List<string>();
            List<string> removed = eventArgs["removed"] as List<string>;
            if (removed == null)
                removed = new List<string>();

            // ComponentSelectorFunctionNoDot        => "." not present in ComponentName
            ComponentSelector ComponentSelectorFunctionNoDot = (ComponentName, CommonString) =>
            ComponentName.StartsWith(CommonString) &&
            !ComponentName.Contains('.');
            // ComponentSelectorFunctionWithDot      => "." can be present   in ComponentName (properties)
            ComponentSelector ComponentSelectorFunctionWithDot = (ComponentName, CommonString) =>
            ComponentName.StartsWith(CommonString);

            // An audio input creates a source and two encoders, and an audio output creates an
            // output and a decoder, keyed as shown in the add methods further down.
            ProcessInstanceUpdate(added, removed, ComponentSelectorFunctionNoDot, "audioinput_",
                                                                                   this.AddAudioInputInstance,
                                                                                   this.RemoveAudioInputInstance);
            ProcessInstanceUpdate(added, removed, ComponentSelectorFunctionNoDot, "audiooutput_",
                                                                                   this.AddAudioOutputInstance,
                                                                                   this.RemoveAudioOutputInstance);
            // Relays and input pins are removed by deleting the dictionary entry with the same
            // name.
            ProcessInstanceUpdate(added, removed, ComponentSelectorFunctionWithDot, "outputrelay_",
                                                                                    this.AddRelayInstance,
                                                                                    x => this.m_RelayOutputs.Remove(x));
            ProcessInstanceUpdate(added, removed, ComponentSelectorFunctionWithDot, "inputpin_",
                                                                                    this.AddInputPinInstance,
                                                                                    x => this.m_DigitalInputs.Remove(x));

            // On the two listed OEM board ids, serial port components are neither added nor
            // removed here.
            var oemTypeId = BoardInfoWrapper.GetOemId();
            if (oemTypeId != BoardInfoOemId.BoardInfoOemIdJallevexEx3 &&
                oemTypeId != BoardInfoOemId.BoardInfoOemIdDalHD4210)
            {
                ProcessInstanceUpdate(added, removed, ComponentSelectorFunctionWithDot, "serialport_",
                this.AddSerialInstance,
                x => m_SerialPorts.Remove(x));
            }
        }

        /// <summary>
        /// Called when [register video source].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="topicName">Name of the topic.</param>
        /// <param name="e">The <see cref="EventManagerArgs"/> instance containing the event data.</param>

        public void OnRegisterVideoSource(object sender, string topicName, EventArgs e)
        {
            // Creating the instance first fills m_VideoEncoders2 and the other dictionaries before
            // the input's profiles are added. An empty source skips both steps, but the cache is
            // still reset.
            var eventArgs = (EventManagerArgs)e;

            if (!string.IsNullOrEmpty(eventArgs.Source))
            {
                this.AddVideoInputInstance(eventArgs.Source);
                this.AddVideoInputProfiles(eventArgs.Source);
            }

            this.ResetCachedOnVifResponse(null);
        }


        /// <summary>
        /// Called when [unregister video source].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="topicName">Name of the topic.</param>
        /// <param name="e">The <see cref="EventManagerArgs"/> instance containing the event data.</param>
        public void OnUnregisterVideoSource(object sender, string topicName, EventArgs e)
        {

            var eventArgs = (EventManagerArgs)e;

            // "delete" asks, in addition to the removal above, for the profiles bound to this
            // source to be deleted on boards whose rounded id is at least 100.
            var delete = Convert.ToBoolean(eventArgs["delete"]);

            if (!string.IsNullOrEmpty(eventArgs.Source))
            {
                // The order is the reverse of registration: the profiles go first, because they
                // find their encoders through m_VideoEncoders2, which the instance removal clears.
                this.RemoveVideoInputProfiles(eventArgs.Source);
                this.RemoveVideoInputInstance(eventArgs.Source);

                if (delete)
                {
                    // The board id is the second colon part parsed as an integer, e.g. "x:1005"
                    // gives 1005; without a second part it is 0. A second part that is not numeric
                    // makes int.Parse throw.
                    var split = eventArgs.Source.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    var boardId = split.Length > 1 ? int.Parse(eventArgs.Source.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries)[1]) : 0;

                    boardId = ServiceManager.GetRoundedBoardId(boardId);

                    if (boardId >= 100)
                    {
                        // ForEach runs over a copied list of the index values, so deleting
                        // profiles does not alter the collection being iterated. Legacy profiles
                        // are deleted first, then Media2 profiles with the same source token.
                        GetProfilesIndexForBoard(boardId).Values.ToList().ForEach(x =>
                        {
                            if (x.VideoSourceConfiguration != null && x.VideoSourceConfiguration.token == eventArgs.Source)
                            {
                                this.DeleteProfile(x.Name, boardId);
                            }
                        });

                        GetMediaProfilesIndexForBoard(boardId).Values.ToList().ForEach(x =>
                        {
                            if (x.Configurations.VideoSource != null && x.Configurations.VideoSource.token == eventArgs.Source)
                            {
                                this.DeleteMediaProfile(x.Name, boardId);
                            }
                        });

                    }
                }
            }

            // Cached responses are reset whether or not a source was given.
            this.ResetCachedOnVifResponse(null);
        }

        /// <summary>
        /// Looks up the engine by the "uniqueid" argument through AnalyticManagerService; only
        /// video engines are handled. Under s_Lock, the engine's configuration is attached to each
        /// legacy and Media2 profile whose video source equals the engine's SourceId and that has
        /// no analytics yet, with UseCount raised once per attachment. Profiles that already have
        /// analytics keep them.
        /// </summary>
        public void OnAnalyticEngineRegistered(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs eventArgs = (EventManagerArgs)e;
            string uId = Convert.ToString(eventArgs["uniqueid"]);
            var mgr = (IAnalyticManager)Ion.Framework.Core.ServiceManager.GetInstance().GetService("AnalyticManagerService");
            var eng = mgr.GetAnalyticEngine(uId);

            if (eng != null && eng.AnalyticEngineType == AnalyticEngineType.Video)
            {
                // The analytics configurations are refreshed before m_VideoAnalytics is indexed by
                // the engine's UniqueId; this runs outside s_Lock.
                this.UpdateVideoAnalyticsConfiguration();
                lock (s_Lock)
                {
                    VideoAnalyticsConfiguration configuration = this.m_VideoAnalytics[eng.UniqueId];

                    this.m_Profiles.ForEach(x =>
                    {
                        if (x.VideoAnalyticsConfiguration == null && x.VideoSourceConfiguration != null && x.VideoSourceConfiguration.token == eng.SourceId)
                        {
                            configuration.UseCount++;
                            x.VideoAnalyticsConfiguration = configuration;
                        }
                    });
                    this.m_MediaProfiles.ForEach(x =>
                    {
                        if (x.Configurations.Analytics == null && x.Configurations.VideoSource != null && x.Configurations.VideoSource.token == eng.SourceId)
                        {
                            configuration.UseCount++;
                            x.Configurations.Analytics = configuration;
                        }
                    });
                }
            }
        }


        /// <summary>
        /// Matches a component name against a common string.
        /// </summary>
        private delegate bool ComponentSelector(string ComponentName, string CommonString);

        /// <summary>
        /// Processes all matching additions before any removals. A name present in both lists is
        /// therefore created and then removed, so it ends up absent.
        /// </summary>
        private void ProcessInstanceUpdate(List<string> AddedComponents, List<string> RemovedComponents, ComponentSelector Selector, string SelectorString, Action<string> AddUpdateAction, Action<string> RemoveUpdateAction)
        {
            foreach (string newInstance in from item in AddedComponents where Selector(item, SelectorString) select item)
            {
                AddUpdateAction(newInstance);
            }
            foreach (string oldInstance in from item in RemovedComponents where Selector(item, SelectorString) select item)
            {
                RemoveUpdateAction(oldInstance);
            }
        }


        /// <summary>
        /// Registers the source and its configuration under the input name and overwrites any
        /// earlier entries. It then creates one encoder per video source sub-component of an
        /// existing input, plus the input's PTZ configuration "&lt;name&gt;.ptz" and its OSD.
        /// </summary>
        private void AddVideoInputInstance(String name)
        {
            var vs = new VideoSource();
            var vsc = new VideoSourceConfiguration {
                Name = name, token = name, SourceToken = name, UseCount = 0
            };
            m_VideoSources[name] = vs;
            m_VideoSourcesConfigurations[name] = vsc;

            // find all encoders
            var ServiceInstance = ServiceManager.GetInstance().GetService("VideoInputManagerService"); // can find video input already created
            // find encoder definition from node name
            string[] infos = ServiceInstance.GetInstanceNames(name).Where(x => x == name).ToArray();
            // Encoders are created only when the video input manager reports exactly one instance
            // with this exact name. Otherwise the input gets no encoders, but the PTZ and OSD
            // entries below are still created.
            if (infos.Length == 1) // find video input already created
            {
                var vi = (ServiceInstance as IVideoInputManager).GetVideoInput(infos[0]);
                if (vi != null)
                {
                    foreach (var vInput in vi.VideoSourceList)
                    {
                        // Encoder names take the form "<input>.<sub-component>", the dotted form
                        // that AddVideoEncoderInstance splits.
                        AddVideoEncoderInstance(string.Format("{0}.{1}", name, vInput.SubComponentName));
                    }
                }
            }

            // add ptz
            AddVideoPtzInstance(string.Format("{0}.ptz", name));

            AddVideoOSDInstance(name);
        }

        /// <summary>
        /// Reverses AddVideoInputInstance for one input name.
        /// </summary>
        private void RemoveVideoInputInstance(string name)
        {
            m_VideoSources.Remove(name);
            m_VideoSourcesConfigurations.Remove(name);

            // find all encoders of input and remove them
            var to_erase1 = (from n in m_VideoEncoders.Keys where n.StartsWith(name + ".") select n).ToList();
            foreach (var item in to_erase1)
            {
                m_VideoEncoders.Remove(item);
            }
            var to_erase2 = (from n in m_VideoEncoders2.Keys where n.StartsWith(name + ".") select n).ToList();
            foreach (var item in to_erase2)
            {
                m_VideoEncoders2.Remove(item);
            }

            // remove ptz
            m_Ptzs.Remove(name + ".ptz");

            // find all OSDs of input and remove it
            var osd1 = m_OSDs.Where(x => x.Value.VideoSourceConfigurationToken.Value == name).Select(x => x.Key).FirstOrDefault();
            if (osd1 != null) m_OSDs.Remove(osd1);
        }

        /// <summary>
        /// The codec is the text between the first dot and the first underscore, e.g. "vi.h264_2"
        /// gives "h264". The legacy dictionary receives only h264 and mjpeg encoders, while
        /// m_VideoEncoders2 receives an entry for every name, h265 included. An unrecognised codec
        /// leaves Encoding unset there. Callers pass dotted names, because Split('.')[1] needs a
        /// dot.
        /// </summary>
        private void AddVideoEncoderInstance(string name)
        {
            var vec1 = new VideoEncoderConfiguration();
            string[] sub = name.Split('.')[1].Split('_');
            bool valid = false;
            if (sub[0] == "h264")
            {
                vec1.Encoding = VideoEncoding.H264;
                vec1.H264 = new H264Configuration();
                valid = true;
            }
            else if (sub[0] == "mjpeg")
            {
                vec1.Encoding = VideoEncoding.JPEG;
                valid = true;
            }
            if (valid)
            {
                vec1.Name = name;
                vec1.token = name;
                vec1.UseCount = 0;
                // Each encoder starts with an empty multicast address object and UseCount 0, and
                // the entry replaces any earlier one with the same name.
                vec1.Multicast = new MulticastConfiguration { Address = new IPAddress() };

                m_VideoEncoders[name] = vec1;
            }

            // In Media2, H264 and H265 get rate control and resolution objects, and JPEG gets
            // neither.
            var vec2 = new VideoEncoder2Configuration();
            if (sub[0] == "h264")
            {
                vec2.Encoding = "H264";
                vec2.RateControl = new VideoRateControl2();
                vec2.Resolution = new VideoResolution2();
            }
            else if (sub[0] == "h265")
            {
                vec2.Encoding = "H265";
                vec2.RateControl = new VideoRateControl2();
                vec2.Resolution = new VideoResolution2();
            }
            else if (sub[0] == "mjpeg")
            {
                vec2.Encoding = "JPEG";
            }
            vec2.Name = name;
            vec2.token = name;
            vec2.UseCount = 0;
            vec2.Multicast = new MulticastConfiguration { Address = new IPAddress() };
            m_VideoEncoders2[name] = vec2;
        }


        /// <summary>
        /// Builds a PTZ configuration that uses the generic ONVIF velocity spaces as continuous
        /// defaults. Position limits are -1 to 1 for pan and tilt and 0 to 1 for zoom. It is stored
        /// under its name and replaces any earlier entry, and OnPtzStatusChanged attaches this
        /// object to fixed profiles.
        /// </summary>
        private void AddVideoPtzInstance(string Name)
        {
            var ptz = new PTZConfiguration {
                Name = Name,
                token = Name,
                DefaultContinuousPanTiltVelocitySpace = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/VelocityGenericSpace",
                DefaultContinuousZoomVelocitySpace = "http://www.onvif.org/ver10/tptz/ZoomSpaces/VelocityGenericSpace",
                PanTiltLimits = new PanTiltLimits { Range = new Space2DDescription { URI = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/PositionGenericSpace",
                                                                                            XRange = new FloatRange { Min = -1, Max = 1 },
                                                                                            YRange = new FloatRange { Min = -1, Max = 1 }
                                                                                          }
                                                  },
                ZoomLimits = new ZoomLimits { Range = new Space1DDescription { URI = "http://www.onvif.org/ver10/tptz/ZoomSpaces/PositionGenericSpace",
                                                                               XRange = new FloatRange { Min = 0, Max = 1 }
                                                                             }
                                            }
            };
            this.m_Ptzs[Name] = ptz;
        }

        /// <summary>
        /// The OSD token is "&lt;input&gt;.osd" and its enabled state comes from the
        /// "&lt;input&gt;.text.enabled" property, false when that property is missing. The source
        /// reference holds the bare input name, which is the value RemoveVideoInputInstance matches
        /// on.
        /// </summary>
        private void AddVideoOSDInstance(string input)
        {
            var property = default(PropertyDescription);
            var osd = new OSDConfiguration();
            bool textEnabled = false;
            osd.token = input + ".osd";
            var sm = ServiceManager.GetInstance();
            property = sm.GetPropertyDescription(input + ".text.enabled");
            if (property != null)
                textEnabled = Convert.ToBoolean(property.Value);
            osd.IsEnabled = textEnabled;
            osd.VideoSourceConfigurationToken = new OSDReference { Value = input };

            this.m_OSDs[osd.token] = osd;
        }

        /// <summary>
        /// Adds the source under the name and a legacy and a Media2 encoder under
        /// "&lt;name&gt;.codec", all with UseCount 0. RemoveAudioInputInstance deletes the same
        /// three keys.
        /// </summary>
        private void AddAudioInputInstance(string Name)
        {
            var uc = 0;  // can be used to track client counts
            string codec = string.Format("{0}.codec", Name);

            m_AudioSources[Name] = new AudioSourceConfiguration {Name = Name, token = Name, SourceToken = Name, UseCount = uc};

            m_AudioEncoders[codec] = new AudioEncoderConfiguration {Name = codec, token = codec, UseCount = uc};

            m_AudioEncoders2[codec] = new AudioEncoder2Configuration {Name = codec, token = codec, UseCount = uc};
        }

        private void RemoveAudioInputInstance(string Name)
        {
            string codec = string.Format("{0}.codec", Name);

            m_AudioSources.Remove(Name);
            m_AudioEncoders.Remove(codec);
            m_AudioEncoders2.Remove(codec);
        }

        /// <summary>
        /// Adds the output under the name and a decoder under "&lt;name&gt;.codec";
        /// RemoveAudioOutputInstance deletes both keys.
        /// </summary>
        private void AddAudioOutputInstance(string name)
        {
            var uc = 0;  // can be used to track client counts
            string codec = string.Format("{0}.codec", name);

            m_AudioOutputs[name] = new AudioOutputConfiguration{ Name = name, token = name, OutputToken = name, UseCount = uc};

            m_AudioDecoders[codec] = new AudioDecoderConfiguration { Name = codec, token = codec, UseCount = uc };
        }

        private void RemoveAudioOutputInstance(string name)
        {
            string codec = string.Format("{0}.codec", name);

            m_AudioOutputs.Remove(name);
            m_AudioDecoders.Remove(codec);
        }

        private void AddRelayInstance(String Name)
        {
            // New relays default to bistable mode with a zero delay and an open idle state. An
            // existing relay with the same token is replaced.
            var relay = new RelayOutput
            {
                token = Name,
                Properties = new RelayOutputSettings
                {
                    Mode = RelayMode.Bistable,
                    DelayTime = "P0S",
                    IdleState = RelayIdleState.open,
                }
            };
            m_RelayOutputs[relay.token] = relay;
        }

        private void AddInputPinInstance(String Name)
        {
            // Input pins and serial ports carry only their token, keyed by the component name.
            var di = new DigitalInput();
            di.token = Name;
            m_DigitalInputs[di.token] = di;
        }

        private void AddSerialInstance(string name)
        {
            var sp = new SerialPort { token = name };
            m_SerialPorts[sp.token] = sp;
        }



        /// <summary>
        /// Skips the whole input when "&lt;name&gt;.enabled" converts to false; the property itself
        /// must exist. For each enabled stream, a Media2 fixed profile is added, and a legacy fixed
        /// profile too unless the stream is h265, matching the legacy encoder set built in
        /// AddVideoEncoderInstance.
        /// </summary>
        private void AddVideoInputProfiles(string name)
        {
            var sm = ServiceManager.GetInstance();
         
            // check if uss is enabled, otherwise no stream stuff => skip this input
            var enableProperty = sm.GetPropertyDescription(name + ".enabled");
            var enabled = Convert.ToBoolean(enableProperty.Value);
            if (!enabled)
            {
                m_Logger.Log(TraceModule.TRACEMODULE_APP_FRAMEWORK, TraceLevel.Info, "Skipping profiles of input {0}", name);
                return;
            }

            int boardId = enableProperty.BoardId;
            // Board ids are rounded down to a multiple of 1000, and anything below 1000 becomes 0,
            // e.g. 2345 gives 2000 and 999 gives 0.
            if (boardId >= 1000)
            {
                boardId = (boardId / 1000) * 1000;
            }
            else
            {
                boardId = 0;
            }

            var sub_names = new List<string>();
            // Streams are the input's sub-components matched by "h26" or "mjpeg", so h264 and h265
            // streams are both taken.
            sub_names = sm.GetPropertySubComponentNames(name, "h26,mjpeg", true);
            sub_names.ForEach(x =>
            {
                var streamEnabledProperty = string.Format("{0}.{1}.enabled", name, x);
                var streamEnabled = Convert.ToBoolean(sm.GetPropertyDescriptionValue(streamEnabledProperty, false));
                if (!streamEnabled)
                {
                    m_Logger.Log(TraceModule.TRACEMODULE_APP_FRAMEWORK, TraceLevel.Info, "Skipping profile ({0}={1})", streamEnabledProperty, streamEnabled);
                    // Returning from the lambda skips only this stream; the remaining streams are
                    // still processed.
                    return;
                }
                this.AddFixedMediaProfile(name, x, boardId);

                if (!x.StartsWith("h265"))
                {
                    this.AddFixedProfile(name, x, boardId);
                }
            });
        }

        /// <summary>
        /// Walks the Media2 encoder keys that start with the input name and takes the stream name
        /// after the first dot, e.g. "vi.h265_1" gives "h265_1". It removes the legacy profile only
        /// for non-h265 streams and the Media2 profile for every stream, mirroring
        /// AddVideoInputProfiles.
        /// </summary>
        private void RemoveVideoInputProfiles(string name)
        {
            var subNames = new List<string>();
            var allEncoders = this.m_VideoEncoders2.Keys.GetEnumerator();

            while (allEncoders.MoveNext())
            {
                if (allEncoders.Current.StartsWith(name))
                {
                    if (!allEncoders.Current.Split('.')[1].StartsWith("h265"))
                    {
                        this.RemoveFixedProfile(name, allEncoders.Current.Split('.')[1]);
                    }
                    this.RemoveFixedMediaProfile(name, allEncoders.Current.Split('.')[1]);
                }
            }
        }
        #endregion
    }
}
