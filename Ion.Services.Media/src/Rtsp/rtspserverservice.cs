/*
 * Exposes the RTSP server's configuration and statistic properties and manages RTSP sessions
 * tunnelled over HTTP. Those sessions live in the shared client list mClientList, and every
 * create, look-up and release locks that list. Creating a session first checks the connection
 * limit, passing the first listed client to ForceKill when the limit is reached, and then
 * allocates the new session's buffer. Starting a session finds it by id and hands the initial
 * command stream to ProcessRequest.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Sockets;
using System.IO;

using Ion.Core.Utils;
using Ion.Core.Log;
using Ion.Core.Processing;
using Ion.Framework.Service;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Http.Authentication;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;
using Ion.Services.Media;
using Ion.Services.Media.Rtsp;

using Ion.Services.Core;

namespace Ion.Services.Media.Rtsp
{
	[ServiceVersion("1.0")]
	[ServiceIdentifier("RtspServerService")]
	[DisplayName("Rtsp Server")]
	[Description("This is the Rtsp Server Service")]
	[HealthCheck("RtspServerService", "RTSP Server", "internalservice", "Internal Services", HealthCheckState.unknown)]
	[ServiceConfiguration("Ion.Services.Media.Data.RtspServerServiceConfiguration, Ion.Services.Media")]
	public sealed partial class RtspServerService : BaseService, IRtspServer, IEventSubscribers, IStatisticProviders
	{
#region public properties
		/// <summary>
		/// Returns the dictionary field itself, so callers read and change the same instance the
		/// service uses.
		/// </summary>
		public Dictionary<string, MediaSession> MediaSessionDictionary
		{
			get { return mMediaSessionDictionary; }
		}

		public List<AuthModule> AuthModules
		{
			get { return mAuthModules; }
		}

		public string Realm
		{
			get
			{
				if(mServiceConfig != null)
					return mServiceConfig.Realm;
				return "";
			}
		}
		#endregion

		#region IAbstractServiceExtension overridden Members/Properties
		[Property(IsPublic = true,
 				  IsCodeDefined = true,
 				  ReadAccess = AccessLevel.Administrator,
				  WriteAccess = AccessLevel.Administrator,
 				  ComponentAttributeName = "#.enabled",
 				  ServiceName ="RtspServerService",
 				  HttpServiceName = "media")]
		public override bool Enabled
		{
			// Always reports enabled, and assignments are discarded, so this property cannot
			// switch the service off.
			get { return true; }
			set { }
		}
		#endregion	

#region statistic members

        /// <summary>
        /// Read-only; the value comes from mKeyFrameRequestMethod.
        /// </summary>
        [Property(IsCodeDefined = true, ComponentAttributeName = "#.keyframerequestmethod", HttpServiceName = "media", ServiceName = "RtspServerService", IsPublic = false, ReadAccess = AccessLevel.Administrator)]
        public string KeyFrameRequestMethod
        {
            get{ return mKeyFrameRequestMethod;}            
        }

		[Property(IsCodeDefined = true,
			ComponentAttributeName = "#.authenticationmode",
			IsPublic = true,
			ReadAccess = AccessLevel.Administrator,
			ServiceName = "RtspServerService",
			HttpServiceName = "media",
			PossibleValues = "None,Basic,Digest"
			)]
		public AuthenticationMode AuthenticationMode
		{
			get { return mAuthenticationMode; }
			set { mAuthenticationMode = value; }
		}

		/// <summary>
		/// The ushort type already limits the port to 0–65535; the attribute declares 1 as the
		/// lowest allowed value.
		/// </summary>
		[Property(IsCodeDefined = true,
			ComponentAttributeName = "#.port",
			IsPublic = true,
			ReadAccess = AccessLevel.User,
			WriteAccess = AccessLevel.Administrator,
			ServiceName = "RtspServerService",
			HttpServiceName = "media",
			MinValue = 1,
			MaxValue = 65535
			)]
        public ushort ServerPort
        {
            get { return mServerPort; }
            set { mServerPort = value; }
        }

		[Property(IsCodeDefined = true,
			ComponentAttributeName = "#.sessiontimeout",
			IsPublic = true,
			ReadAccess = AccessLevel.Administrator,
			WriteAccess = AccessLevel.Administrator,
			ServiceName = "RtspServerService",
			HttpServiceName = "media",
			MinValue = 1,
			MaxValue = 120
			)]
        public int SessionTimeout
        {
            get { return mSessionTimeout; }
            set { mSessionTimeout = value; }
        }

		[Property(IsCodeDefined = true,
			ComponentAttributeName = "#.sendrtcpreports",
			IsPublic = true,
			ReadAccess = AccessLevel.Administrator,
			WriteAccess = AccessLevel.Administrator,
			ServiceName = "RtspServerService",
			HttpServiceName = "media"
			)]
        public bool SendRtcpReports
        {
            get { return mSendRtcpReports; }
            set { mSendRtcpReports = value; }
        }

        #endregion

        #region statistics private variables
        /// <summary>
        /// Resolves the system extension again on every access rather than caching it.
        /// </summary>
        private ISystemService SystemServiceInst
        {
            get { return (ISystemService)GetExtension(extensionManager.Enumerator.System); }
        }

        #endregion

        #region IRtspServer Members
		//Rtsp over http/s
		public IRtspHttpClientInfo CreateRtspHttpSession(string id, IHttpStream getChannel)
		{
			RtspHttpClientInfo newClientInfo = new RtspHttpClientInfo(id, this, getChannel);
			// Parsed before the lock is taken, so a value that int.Parse rejects throws before the
			// client list is changed.
			int BufferSize = int.Parse(ConfigurationServiceInst.ConfigurationItemGetValue("VideoInput/VideoSource/UdpMulticastVideoDataBufferSize"));

			lock (mClientList)
			{
				// For example, with a limit of 4 and four listed clients, mClientList[0] goes to
				// ForceKill before the fifth client is added.
				if (mClientList.Count >= mMaximumConnections)
					ForceKill(mClientList[0]);

				mClientList.Add(newClientInfo);
				// Allocated while still holding the lock, so no other locked caller sees the new
				// client without its buffer.
				newClientInfo.ClientSession.AllocateResources(BufferSize);
			}

			return newClientInfo;
		}

		public void ReleaseRtspHttpSession(string id)
		{
			lock (mClientList)
			{
				// FindIndex gives -1 when no session has this id, and only the first match when
				// ids repeat.
				int foundIndex = mClientList.FindIndex(v => v.ClientSession.SessionId.Equals(id));
				if (foundIndex >= 0)
				{
					RtspClientInfo removedSession = mClientList[foundIndex];
					// The exact type check skips plain RTSP clients and any subclass of
					// RtspHttpClientInfo that share the id, leaving them in the list.
					if (removedSession.GetType() == typeof(RtspHttpClientInfo))
					{
						Log.TraceInformation("Removing Client Session {0}", removedSession);
                        // Resources are released before the entry leaves the list, while the lock
                        // still blocks other callers.
                        removedSession.ClientSession.ReleaseResources();
						mClientList.RemoveAt(foundIndex);
					}
				}
			}
		}

		public IRtspHttpClientInfo GetRtspHttpSession(string id)
		{
			lock (mClientList)
			{
				int foundIndex = mClientList.FindIndex(v => v.ClientSession.SessionId.Equals(id));
				if (foundIndex >= 0)
				{
					RtspClientInfo foundSession = mClientList[foundIndex];
					if (foundSession.GetType() == typeof(RtspHttpClientInfo))
					{
						// Returning from inside the lock block releases the lock.
						return (RtspHttpClientInfo)foundSession;
					}
				}
			}
			// Reached both for an unknown id and for an id that belongs to a non-HTTP client.
			return null;
		}

		public void StartRtspHttpSession(string id, Stream initialRtspCommand)
		{
			RtspHttpClientInfo clientSession = (RtspHttpClientInfo)GetRtspHttpSession(id);
			// An id that has no HTTP session is ignored, and no error is raised.
			if (clientSession != null)
				ProcessRequest(clientSession, initialRtspCommand);
		}
		#endregion
#region IRtspServer Members
		public uint MaximumVideoStreams
		{
			get { return mMaximumVideoStreams; }
		}
#endregion

		#region Static Counters

		/// <summary>
		/// These counters are static, so every instance of the service shares them.
		/// </summary>
		public static long DestinationAlreadyRegistered { get; set; }
		public static long ChannelAlreadyUsed { get; set; }
		public static long SessionTimedOut { get; set; }
		public static long NoMoreSessionsInClient { get; set; }

		#endregion

		#region IStatisticProviders Members

		[Statistic("media", true)]
		public List<StatisticElement> Statistics
		{
			// Builds a new list through statistics() on each read.
			get { return statistics(); }
		}

		#endregion
	}
}
