/*
 * Builds and removes the fixed ONVIF profiles that pair a video input with one of its encoders, in
 * two shapes: Profile for the Media service and MediaProfile for Media2. Each profile takes shared
 * source, encoder, PTZ, metadata and analytics configuration objects and raises their UseCount;
 * removal lowers the counts for source, encoder, PTZ and analytics and clears those references.
 * Profiles are held per board in token-keyed indexes, created on first use under s_Lock, and also
 * in a flat list. Other methods build recording, search and replay capabilities from the
 * RecorderService state, cache ONVIF types, and react to web server, listener and recording
 * events.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Text;
using System.Xml.Serialization;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Analytics.Common;
using Ion.Services.Core;
using Ion.Services.Media.Common;
using Ion.Services.Media.Recorder;
using Ion.Services.Ports.Common;
using Ion.Services.Web.Data;
using Ion.Services.Web.OnVif;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Device;
using Ion.Services.Web.OnVif.Media;
using Ion.Services.Web.OnVif.Media2.Common;
using Ion.Services.Web.OnVif.Ptz;
using Ion.Services.Web.OnVif.Search;
using Ion.Services.Web.OnVif.Recording;
using Ion.Services.Web.OnVif.Replay;
using Ion.Soap.Common;

namespace Ion.Services.Web
{
	public partial class OnVifService :
		BaseService, IOnVifService, IOnVifServiceMedia, IOnVifServicePtz, IOnVifServiceRecording, IOnVifServiceIo, IOnVifServiceAnalytic
	{
		#region DataMembers
		/// <summary>
		/// Static, so the cache is shared by every OnVifService instance and keyed by string.
		/// </summary>
		private static readonly Dictionary<string, XmlSerializer> s_SerializerCache = new Dictionary<string, XmlSerializer>();
		protected static readonly XmlSerializerNamespaces s_Namespaces = new XmlSerializerNamespaces();
		/// <summary>
		/// Guards the per-board profile indexes, the analytics lookups and the subscriber snapshot
		/// below; being static, one lock covers all instances.
		/// </summary>
		private static readonly object s_Lock = new object();
		private static readonly PTZSpaces s_PtzSpaces = new PTZSpaces();
		private static bool s_OnvifCacheEnabled = true;
		#endregion

		#region SubClasses
		//
		//
		private class NextEventSearch
		{
			/// <summary>
			/// Search token this pending event search answers to.
			/// </summary>
			public string Token;
			/// <summary>
			/// Yields results in batches, one enumerable of FindEventResult per step, so a search
			/// can resume where the last step ended.
			/// </summary>
			public IEnumerator<IEnumerable<FindEventResult>> Enumerator;
			public bool HasValue;
		}
		#endregion

		#region Methods
		//
		//
		private void AddFixedProfile(string videoInputInstName, string encoderInstance, int boardId)
		{
			// Build the profile name
			//
			string encoderId = string.Format("{0}.{1}", videoInputInstName, encoderInstance);
			// Token comes from the part of the input name after its first underscore, so "video_1"
			// with encoder "enc0" gives "profile.1.enc0".
			string profileToken = GenerateProfileToken(videoInputInstName, encoderInstance);
			var profilesIndex = GetProfilesIndexForBoard(boardId);

			// Returning on a known token keeps a second call from adding the profile twice and
			// raising the UseCounts again.
			if (profilesIndex.ContainsKey(profileToken))
			{
				IonLogger.GetInstance().Log(TraceModule.TRACE_SERVICE, TraceLevel.TRACE_INFO,
					"OnVifService::AddMediaProfile : profileToken " + profileToken + " already exist.", new object[] { });
				return;
			}

			// Create the profile object
			//
			var profile = new Profile
			{
				fixedSpecified = true,
				@fixed = true,
				token = profileToken,
				Name = profileToken,
				Extension = new ProfileExtension(),
				VideoSourceConfiguration = m_VideoSourcesConfigurations[videoInputInstName],
				VideoEncoderConfiguration = m_VideoEncoders[encoderId],
				BoardId = boardId
			};
			// The configurations are shared between profiles; the counts raised here are lowered
			// again in RemoveFixedProfile.
			profile.VideoSourceConfiguration.UseCount++;
			profile.VideoEncoderConfiguration.UseCount++;

			// Check PTZ Manager for Physical video Ptz.
			//
			if (ServiceManager.GetInstance().GetService("PtzManager") is IPtzManager ptzManager && ptzManager.IsRegistered(videoInputInstName))
			{
				// PTZ configurations are keyed "<input>.ptz", e.g. "video_1.ptz", and the indexer
				// throws if the key is absent.
				var ptzId = string.Format("{0}.ptz", videoInputInstName);
				profile.PTZConfiguration = m_Ptzs[ptzId];
				profile.PTZConfiguration.UseCount++;
			}

			// Check Metadata Service.
			//
			if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.Local) !=
				BoardInfoBoardType.INTELLIQ_C300 &&
				ServiceManager.GetInstance().GetService("MetadataService") is IMetadataService)
			{
				// Refresh the Metadata configuration
				//
				UpdateMetadataConfiguration2(null);

				// The refresh above may leave m_Metadata null, in which case the profile gets no
				// metadata configuration.
				if (m_Metadata != null)
				{
					profile.MetadataConfiguration = m_Metadata;
					profile.MetadataConfiguration.UseCount++;
				}
			}

			// Find Analytics Engine
			//
			var analyticManager = (IAnalyticManager)ServiceManager.GetInstance().GetService("AnalyticManagerService");
			// A missing analytics manager just leaves the profile without analytics; a service of
			// another type fails the cast instead.
			if (analyticManager != null)
			{
				foreach (var analyticEngine in analyticManager.AnalyticEngines)
				{
					// Only video engines fed by this same input are considered.
					if (analyticEngine.AnalyticEngineType != AnalyticEngineType.Video ||
						analyticEngine.SourceId != videoInputInstName)
						continue;
					lock (s_Lock)
					{
						// An engine with no stored analytics configuration is skipped.
						if (!m_VideoAnalytics.TryGetValue(analyticEngine.UniqueId, out var videoAnalytics))
							continue;
						profile.VideoAnalyticsConfiguration = videoAnalytics;
						profile.VideoAnalyticsConfiguration.UseCount++;
					}
				}
			}

			// Update media profile and associate profiles. 
			//
			profilesIndex[profile.token] = profile;
			// The profile goes into both the per-board index and the flat list before associations
			// are refreshed from them.
			m_Profiles.Add(profile);
			UpdateProfilesFromMediaAssociation();
		}

		/// <summary>
		/// Media2 counterpart of AddFixedProfile: same steps, but it uses the "mediaprofile."
		/// token, the Media2 encoder table and a ConfigurationSet.
		/// </summary>
		private void AddFixedMediaProfile(string videoInputInstName, string encoderInstance, int boardId)
		{
			// Build the profile name
			//
			var encoderId = string.Format("{0}.{1}", videoInputInstName, encoderInstance);
			// For "video_1" and "enc0" this gives "mediaprofile.1.enc0".
			var profileToken = GenerateMediaProfileToken(videoInputInstName, encoderInstance);
			var profilesIndex = GetMediaProfilesIndexForBoard(boardId);

			// Returning early on a known token avoids raising UseCounts twice for the same
			// profile.
			if (profilesIndex.ContainsKey(profileToken))
			{
				IonLogger.GetInstance().Log(TraceModule.TRACE_SERVICE, TraceLevel.TRACE_INFO,
					"OnVifService::AddMediaProfile : profileToken " + profileToken + " already exist.", new object[] { });
				return;
			}

			// Create the profile object
			//
			var profile = new Ion.Services.Web.OnVif.Media2.Common.MediaProfile
			{
				fixedSpecified = true,
				@fixed = true,
				token = profileToken,
				Name = profileToken,
				BoardId = boardId,
				Configurations = new Ion.Services.Web.OnVif.Media2.Common.ConfigurationSet
				{
					VideoSource = m_VideoSourcesConfigurations[videoInputInstName],
					VideoEncoder = m_VideoEncoders2[encoderId]
				}
			};
			// Source and encoder configurations are shared with other profiles;
			// RemoveFixedMediaProfile lowers these counts again.
			profile.Configurations.VideoSource.UseCount++;
			profile.Configurations.VideoEncoder.UseCount++;

			// Check PTZ Manager for Physical video Ptz.
			//
			if (ServiceManager.GetInstance().GetService("PtzManager") is IPtzManager ptzManager && ptzManager.IsRegistered(videoInputInstName))
			{
				var ptzId = string.Format("{0}.ptz", videoInputInstName);
				// The key is "<input>.ptz" and must exist in m_Ptzs once the PTZ manager reports
				// the input as registered.
				profile.Configurations.PTZ = m_Ptzs[ptzId];
				profile.Configurations.PTZ.UseCount++;
			}

			// Check Metadata Service.
			//
			if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.Local) !=
				BoardInfoBoardType.INTELLIQ_C300 &&
				ServiceManager.GetInstance().GetService("MetadataService") is IMetadataService)
			{
				// Refresh the Metadata configuration
				//
				UpdateMetadataConfiguration2(null);

				// m_Metadata is refreshed just above; if still null, no metadata is attached.
				if (m_Metadata != null)
				{
					profile.Configurations.Metadata = m_Metadata;
					profile.Configurations.Metadata.UseCount++;
				}
			}

			// Find Analytics Engine
			//
			var analyticManager = (IAnalyticManager)ServiceManager.GetInstance().GetService("AnalyticManagerService");
			if (analyticManager != null)
			{
				foreach (var analyticEngine in analyticManager.AnalyticEngines)
				{
					if (analyticEngine.AnalyticEngineType != AnalyticEngineType.Video ||
						analyticEngine.SourceId != videoInputInstName)
						continue;
					lock (s_Lock)
					{
						// Engines without a stored analytics configuration are passed over.
						if (!m_VideoAnalytics.TryGetValue(analyticEngine.UniqueId, out var videoAnalytics))
							continue;
						profile.Configurations.Analytics = videoAnalytics;
						profile.Configurations.Analytics.UseCount++;
					}
				}
			}

			// Update media profile and associate profiles. 
			//
			profilesIndex[profile.token] = profile;
			// Index first, then flat list, then the association refresh, which reads the updated
			// collections.
			m_MediaProfiles.Add(profile);
			UpdateMediaProfilesFromMediaAssociation();
		}

		/// <summary>
		/// Tokens do not include the board, so one token can appear on several boards; every
		/// matching profile is removed from its own board's index.
		/// </summary>
		private void RemoveFixedProfile(string videoInputInstName, string encoderInstance)
		{
			// Build the profile name
			//
			string profileToken = GenerateProfileToken(videoInputInstName, encoderInstance);

			lock (s_Lock)
			{
				// ToList takes a snapshot, so removing from m_Profiles inside the loop does not
				// change the sequence being enumerated.
				m_Profiles
					.Where(p => p.token == profileToken)
					.ToList()
					.ForEach(p =>
					{
						var boardId = p.BoardId;
						var profilesIndex = GetProfilesIndexForBoard(boardId);

						// The return only ends this lambda call; profiles missing from their
						// board's index are left in place.
						if (!profilesIndex.TryGetValue(profileToken, out Profile profile))
							return;

						m_Profiles.Remove(profile);
						profilesIndex.Remove(profileToken);

						if (profile.PTZConfiguration != null)
						{
							// Each shared configuration loses one use and the reference is
							// cleared, undoing the increments made when the profile was added.
							profile.PTZConfiguration.UseCount--;
							profile.PTZConfiguration = null;
						}
						if (profile.VideoEncoderConfiguration != null)
						{
							profile.VideoEncoderConfiguration.UseCount--;
							profile.VideoEncoderConfiguration = null;
						}
						if (profile.VideoSourceConfiguration != null)
						{
							profile.VideoSourceConfiguration.UseCount--;
							profile.VideoSourceConfiguration = null;
						}
						if (profile.VideoAnalyticsConfiguration != null)
						{
							profile.VideoAnalyticsConfiguration.UseCount--;
							profile.VideoAnalyticsConfiguration = null;
						}
					});
			}
		}

		/// <summary>
		/// Media2 counterpart of RemoveFixedProfile, working on m_MediaProfiles and the per-board
		/// media indexes.
		/// </summary>
		private void RemoveFixedMediaProfile(string videoInputInstName, string encoderInstance)
		{
			// Build the profile name
			//
			string profileToken = GenerateMediaProfileToken(videoInputInstName, encoderInstance);

			lock (s_Lock)
			{
				// The list is snapshotted before the loop because the loop body removes from
				// m_MediaProfiles.
				m_MediaProfiles
					.Where(p => p.token == profileToken)
					.ToList()
					.ForEach(p =>
					{
						var boardId = p.BoardId;
						var profilesIndex = GetMediaProfilesIndexForBoard(boardId);

						// A profile not in its board's index is skipped and stays in the list.
						if (!profilesIndex.TryGetValue(profileToken, out var profile))
							return;

						m_MediaProfiles.Remove(profile);
						profilesIndex.Remove(profileToken);

						// Lowers each shared configuration's count and drops the reference, the
						// inverse of AddFixedMediaProfile.
						if (profile.Configurations.PTZ != null)
						{
							profile.Configurations.PTZ.UseCount--;
							profile.Configurations.PTZ = null;
						}
						if (profile.Configurations.VideoEncoder != null)
						{
							profile.Configurations.VideoEncoder.UseCount--;
							profile.Configurations.VideoEncoder = null;
						}
						if (profile.Configurations.VideoSource != null)
						{
							profile.Configurations.VideoSource.UseCount--;
							profile.Configurations.VideoSource = null;
						}
						if (profile.Configurations.Analytics != null)
						{
							profile.Configurations.Analytics.UseCount--;
							profile.Configurations.Analytics = null;
						}
					});
			}
		}

		private string GenerateProfileToken(string videoInputInstName, string encoderInstance)
		{
			// The name must contain an underscore; otherwise indexing [1] throws. Only the segment
			// right after the first underscore is used, so "video_1_x" yields "1".
			var videoInput = videoInputInstName.Split('_')[1];
			return string.Format("profile.{0}.{1}", videoInput, encoderInstance);
		}

		private string GenerateMediaProfileToken(string videoInputInstName, string encoderInstance)
		{
			// Same rule as GenerateProfileToken: the segment after the first underscore, e.g.
			// "video_2" with "enc1" gives "mediaprofile.2.enc1".
			var videoInput = videoInputInstName.Split('_')[1];
			return string.Format("mediaprofile.{0}.{1}", videoInput, encoderInstance);
		}

		/// <summary>
		/// Maps each OnVifBase subclass that carries an XmlRoot attribute (own or inherited) to a
		/// "TypeName,Namespace" key in m_Types; types without the attribute are ignored, and a
		/// later type with the same key overwrites an earlier one.
		/// </summary>
		private void CacheOnVifType()
		{
			// Cache all XmlSerializer using reflection
			//
			var types = GetType().Assembly.GetTypes();
			var baseType = typeof(OnVifBase);

			foreach (var type in types)
			{
				if (!type.IsSubclassOf(baseType))
					continue;
				var xmlRootAttribute = (XmlRootAttribute[])type.GetCustomAttributes(typeof(XmlRootAttribute), true);
				if(null == xmlRootAttribute || xmlRootAttribute.Length == 0)
					continue;
				// Only the first XmlRoot attribute's namespace is used in the key.
				var key = string.Format("{0},{1}",type.Name, xmlRootAttribute[0].Namespace);
				m_Types[key] = type;
			}
		}

		/// <summary>
		/// Capabilities exist only while the recorder service is present and enabled; otherwise
		/// they are cleared to null.
		/// </summary>
		private void CreateOrUpdateRecordingServiceCapabilities()
		{
			var recordingService = ServiceManager.GetInstance().GetService("RecorderService") as IMediaRecorder;

			if (recordingService != null && ((RecorderService)recordingService).Enabled)
			{
				// The fixed limits are set once, on first creation; later calls only refresh the
				// encoding list.
				if (m_RecordingCapabilities == null)
				{
					m_RecordingCapabilities = new Ion.Services.Web.OnVif.Recording.Capabilities
					{
						DynamicRecordings = false,
						DynamicRecordingsSpecified = true,
						DynamicTracks = false,
						DynamicTracksSpecified = true
					};

					// One recording and one recording job are allowed per Media2 video encoder
					// configuration.
					var maxRecordings = OnVifHelper.GetMediaInstance().GetVideoEncoder2Configurations().Count;

					if (recordingService != null && maxRecordings > 0)
					{
						var maxTotalRate = recordingService.MaxTotalRate;
						// The total rate is divided by 1024 and then shared evenly, e.g. 8192
						// gives 8, and with 2 encoders MaxRate is 4.
						m_RecordingCapabilities.MaxRate = (maxTotalRate / 1024) / maxRecordings;
						m_RecordingCapabilities.MaxRateSpecified = true;
						m_RecordingCapabilities.MaxTotalRate = maxTotalRate / 1024;
						m_RecordingCapabilities.MaxTotalRateSpecified = true;
						m_RecordingCapabilities.MaxRecordings = maxRecordings;
						m_RecordingCapabilities.MaxRecordingsSpecified = true;
						m_RecordingCapabilities.MaxRecordingJobs = maxRecordings;
						m_RecordingCapabilities.MaxRecordingJobsSpecified = true;
						m_RecordingCapabilities.MetadataRecording = false;
						m_RecordingCapabilities.MetadataRecordingSpecified = true;
						m_RecordingCapabilities.Options = true;
						m_RecordingCapabilities.OptionsSpecified = true;
					}

					// No export file formats are advertised.
					m_RecordingCapabilities.SupportedExportFileFormats = new List<string>().ToArray();
				}

				var encoding = new List<string>();
				// Collects each distinct encoding name in first-seen order, video encoders first,
				// then audio.
				OnVifHelper.GetMediaInstance().GetVideoEncoder2Configurations(m_MaxNumberOfProfiles).ForEach(x =>
				{
					if (!encoding.Contains(x.Encoding)) encoding.Add(x.Encoding);
				});
				OnVifHelper.GetMediaInstance().GetAudioEncoder2Configurations.ForEach(x =>
				{
					if (!encoding.Contains(x.Encoding)) encoding.Add(x.Encoding);
				});

				m_RecordingCapabilities.Encoding = encoding.ToArray();
			}
			else
			{
				m_RecordingCapabilities = null;
			}
		}

		/// <summary>
		/// Search capabilities are created once while the recorder is enabled and cleared when it
		/// is not.
		/// </summary>
		private void CreateOrUpdateSearchServiceCapabilities()
		{
			var recordingService = ServiceManager.GetInstance().GetService("RecorderService") as IMediaRecorder;

			if (recordingService != null && ((RecorderService)recordingService).Enabled)
			{
				if (m_SearchCapabilities == null)
				{
					m_SearchCapabilities = new Ion.Services.Web.OnVif.Search.Capabilities
					{
						GeneralStartEvents = false,
						GeneralStartEventsSpecified = true,
						MetadataSearch = false,
						MetadataSearchSpecified = true
					};
				}
			}
			else
			{
				m_SearchCapabilities = null;
			}
		}

		/// <summary>
		/// Replay capabilities follow the recorder state in the same way as recording and search.
		/// </summary>
		private void CreateOrUpdateReplayServiceCapabilities()
		{
			var recordingService = ServiceManager.GetInstance().GetService("RecorderService") as IMediaRecorder;

			if (recordingService != null && ((RecorderService)recordingService).Enabled)
			{
				if (m_ReplayCapabilities == null)
				{
					m_ReplayCapabilities = new Ion.Services.Web.OnVif.Replay.Capabilities
					{
						ReversePlayback = false,
						ReversePlaybackSpecified = true,
						RTP_RTSP_TCP = true,
						RTP_RTSP_TCPSpecified = true,
						RTSPWebSocketUri = string.Empty
					};
				}
				// The session timeout range is re-read on every call, so it tracks the current
				// property limits even when the capabilities already exist.
				var pd = ServiceManager.GetInstance().GetPropertyDescription("rtspserver.sessiontimeout");
				m_ReplayCapabilities.SessionTimeoutRange = new[] { Convert.ToSingle(pd.MinValue), Convert.ToSingle(pd.MaxValue) };
			}
			else
			{
				m_ReplayCapabilities = null;
			}
		}

		/// <summary>
		/// Returns the board's profile index, creating and storing an empty one on first request,
		/// so callers never get null.
		/// </summary>
		private Dictionary<string, Profile> GetProfilesIndexForBoard(int boardId)
		{
			Dictionary<string, Profile> profilesIndex = null;

			lock (s_Lock)
			{
				if (!m_ProfilesIndex.TryGetValue(boardId, out profilesIndex))
				{
					profilesIndex = new Dictionary<string, Profile>();
					m_ProfilesIndex[boardId] = profilesIndex;
				}
			}

			return profilesIndex;
		}

		/// <summary>
		/// Same lazy per-board creation as GetProfilesIndexForBoard, for Media2 profiles.
		/// </summary>
		private Dictionary<string, Ion.Services.Web.OnVif.Media2.Common.MediaProfile> GetMediaProfilesIndexForBoard(int boardId)
		{
			Dictionary<string, Ion.Services.Web.OnVif.Media2.Common.MediaProfile> profilesIndex = null;

			lock (s_Lock)
			{
				if (!m_MediaProfilesIndex.TryGetValue(boardId, out profilesIndex))
				{
					profilesIndex = new Dictionary<string, Ion.Services.Web.OnVif.Media2.Common.MediaProfile>();
					m_MediaProfilesIndex[boardId] = profilesIndex;
				}
			}

			return profilesIndex;
		}

		/// <summary>
		/// Returns the board's profile configuration map, creating an empty one when the board has
		/// none yet.
		/// </summary>
		private Dictionary<string, OnVifProfilesConfiguration> GetProfilesConfigurationIndexForBoard(int boardId)
		{
			Dictionary<string, OnVifProfilesConfiguration> configurationIndex = null;

			if (!m_ProfilesConfiguration.TryGetValue(boardId, out configurationIndex))
			{
				configurationIndex = new Dictionary<string, OnVifProfilesConfiguration>();
				m_ProfilesConfiguration[boardId] = configurationIndex;
			}

			return configurationIndex;
		}

		/// <summary>
		/// Returns the board's Media2 configuration map, creating an empty one on first request.
		/// </summary>
		private Dictionary<string, OnVifMediaProfilesConfiguration> GetMediaProfilesConfigurationIndexForBoard(int boardId)
		{
			Dictionary<string, OnVifMediaProfilesConfiguration> configurationIndex = null;

			if (!m_MediaProfilesConfiguration.TryGetValue(boardId, out configurationIndex))
			{
				configurationIndex = new Dictionary<string, OnVifMediaProfilesConfiguration>();
				m_MediaProfilesConfiguration[boardId] = configurationIndex;
			}

			return configurationIndex;
		}

		/// <summary>
		/// Adds up the profile counts of every board's index, e.g. boards holding 2 and 3 profiles
		/// give 5.
		/// </summary>
		private int TotalProfileCount()
		{
			var totalProfileCount = 0;

			lock (s_Lock)
			{
				totalProfileCount = m_ProfilesIndex.Values.Sum(list => list.Count);
			}

			return totalProfileCount;
		}

		/// <summary>
		/// Sums Media2 profile counts across all boards under the same lock.
		/// </summary>
		private int TotalMediaProfileCount()
		{
			var totalProfileCount = 0;

			lock (s_Lock)
			{
				totalProfileCount = m_MediaProfilesIndex.Values.Sum(list => list.Count);
			}

			return totalProfileCount;
		}
		#endregion

        #region OnVifService_Events
        public void OnWebServerReady(object sender, string topicName, EventArgs e)
		{
			// User profiles are created or refreshed once the web server reports it is ready.
			CreateOrRefreshUserProfiles();
		}

		/// <summary>
		/// Drops every event subscription bound to the board whose HTTP listener went away.
		/// </summary>
		public void OnHttpListenerUnregistered(object sender, string topicName, EventArgs e)
		{
			var em = (EventManagerArgs)e;
			var boardId = Convert.ToInt32(em[EventArgsNames.BoardId]);
			var entries = default(List<HttpEventManagerEntry>);

			// Unregister subscription made for this board
			//
			lock (s_Lock)
			{
				// Unregistering works on a copy taken under the lock, so removals from
				// m_Subscribers during the loop cannot disturb the enumeration.
				entries = new List<HttpEventManagerEntry>(m_Subscribers.Values);
			}
			entries.ForEach(x =>
			{
				if (boardId == x.BindingInfo.BoardId)
				{
					UnRegisterEventSubscriber(x.Id);
				}
			});
		}

		public void OnRecordingStateChanged(object sender, string topicName, EventArgs e)
		{
			var em = (EventManagerArgs)e;
			var state = Convert.ToString(em["state"]);
			var source = Convert.ToString(em["source"]);

			try
			{
				// The serial number is lowercased before use, so source "cam1" with serial "AB12"
				// gives sourceId "cam1:ab12".
				var serialNumber = Convert.ToString(ServiceManager.GetInstance()?.GetPropertyDescription("system.serialnum").Value).ToLower();
				var sourceId = source + ":" + serialNumber;
				var isRecording = false;

				// Only "on", in any letter case, counts as recording; any other state reports
				// Idle.
				if (string.Compare(state, "on", true) == 0)
				{
					isRecording = true;
				}

				SendRecordingJobStateChangedEvent(source, isRecording ? "Active" : "Idle");
				SendRecordingHistoryStateChangedEvent(sourceId, isRecording);
			}
			catch (Exception ex)
			{
				// Any failure, such as a missing serial number property, is logged and not
				// rethrown.
				m_Logger.Log(TraceModule.TRACE_SERVICE, TraceLevel.TRACE_ERROR, "OnVifService::OnRecordingStateChanged : {0}", ex.Message);
			}
		}
		#endregion

		/// <summary>
		/// Returns the board id from the "tid" binding in the call context, or 0 when there is no
		/// context, no binding, or the id is not positive.
		/// </summary>
		private static int GetCurrentBoardIdFromCallContext()
		{
			var bindingInfo = AltetixCallContext.GetInstance()?["tid"] as ListenerBindingInfo;

			if (bindingInfo != null && bindingInfo.BoardId > 0)
			{
				return bindingInfo.BoardId;
			}
			else
			{
				return 0;
			}
		}
	}
}
