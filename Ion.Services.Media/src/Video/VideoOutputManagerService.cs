/*
 * Manages the video outputs of local boards, together with the decoders, on-screen text overlays
 * and point-to-point stream connections attached to each output, and drives a native output
 * manager through OutputLibWrap. Board start and stop events build or tear down these objects from
 * stored configuration. They are kept in paired active and unused dictionaries, so a layout change
 * can move decoder slots between them without recreating anything. Property requests address
 * components by alternate names such as "idvout_3:0.p2pconnection_1", which GetVideoOutputObjects
 * parses to find the owner before reflection reads or writes the value. Start and Stop point a
 * decoder's connection at a remote address and push the change through UpdateP2PConnections, while
 * stream, liveness and IP events update connection and native stream state.
 */
using Ion.Services.Core.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Service;
using Ion.Services.Core;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;
using Ion.Services.Media.Point_to_Point;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Transactions;

namespace Ion.Services.Media.Video
{
	/// <summary>
	/// Provides  API that are platform independent for controlling local and remote video output devices.
	/// </summary>
	/// <remarks>This Class implements the video_output interface as defined by the IDL (Interface definition language)</remarks>
	[DisplayName("ION VideoOutput Manager Service")]
	[Description("VideoOutput Manager Service")]
	[ServiceIdentifier("VideoOutputManagerService")]
	[ServiceCategory("CE58E4F8-24DC-4559-BEC6-08C739489F0D")]
	[ServiceVersion("1.0")]
	[HealthCheck("VideoOutputManagerService", "Video Output Manager", "internalservice", "Internal Services", HealthCheckState.unknown)]
	// require publication
	[EventPublisher("Configuration/ConfigurationChanged")]
	[EventPublisher("System/InstancesUpdated")] // all clients should call GetInstanceNames to refresh
	public class VideoOutputManagerService : BaseService, IVideoOutputManager, IEventSubscribers
	{
		private bool m_UpdatedOutputUniqueId; // Used to update the max initial value of the uniqueId column the first time VideoOutput objects are created/loaded
		private bool m_UpdatedDecoderUniqueId; // Used to update the max initial value of the uniqueId column the first time VideoDecoder objects are created/loaded

		#region Private Variables

		/// <summary>
		/// Active video outputs keyed by their numeric Id. CreateVideoOutput fills this map
		/// alongside m_VideoOutputs, and RemoveVideoOutput empties both for a board. The Count
		/// property and the decoder setup, save and reload loops walk this map.
		/// </summary>
		private Dictionary<int, IVideoOutput> m_VideoOutputsUID = new Dictionary<int, IVideoOutput>();
		/// <summary>
		/// The same outputs keyed by VideoOutputId, the "x:y" string that GetVideoOutputObjects and
		/// IsComponentValid rebuild from alternate names. Writing an existing key replaces the
		/// older output.
		/// </summary>
		private Dictionary<string, IVideoOutput> m_VideoOutputs = new Dictionary<string, IVideoOutput>();
		/// <summary>
		/// Decoders attached to an output's current layout, keyed by decoder Id. The stream and
		/// liveness event handlers lock on this dictionary itself while scanning it.
		/// </summary>
		private Dictionary<int, IVideoDecoder> m_VideoDecoders = new Dictionary<int, IVideoDecoder>();
		private Dictionary<int, IVideoOutputText> m_VideoText = new Dictionary<int, IVideoOutputText>();
		/// <summary>
		/// Active point-to-point connections keyed by UniqueId. UpdateP2PConnections sends only
		/// connections from this map to the connection manager, so a connection parked in
		/// m_UnusedVideoConnections is not pushed.
		/// </summary>
		private Dictionary<int, P2PVideoOutputConnection> m_VideoConnections = new Dictionary<int, P2PVideoOutputConnection>();
		/// <summary>
		/// The three unused maps mirror the active ones for decoder slots beyond the current
		/// layout. Their objects keep their settings so UpdateDecodersNConnections can reattach
		/// them, and RemoveVideoOutput disposes them by board.
		/// </summary>
		private Dictionary<int, IVideoDecoder> m_UnusedVideoDecoders = new Dictionary<int, IVideoDecoder>();
		private Dictionary<int, IVideoOutputText> m_UnusedVideoText = new Dictionary<int, IVideoOutputText>();
		private Dictionary<int, P2PVideoOutputConnection> m_UnusedVideoConnections = new Dictionary<int, P2PVideoOutputConnection>();
		/// <summary>
		/// Handle returned by OutputLibWrap.VideoOutputManagerCreate in Initialize. It is passed to
		/// later native calls and to each VideoOutput and VideoDecoder built here, and Shutdown
		/// deletes it and resets it to zero.
		/// </summary>
		private IntPtr m_UnmanagedInst = IntPtr.Zero;
		/// <summary>
		/// Guards board setup and removal and the connection scans in the liveness and
		/// active-connection handlers. Start, Stop and Shutdown lock m_LockService instead, and
		/// UpdateP2PConnections takes no lock of its own.
		/// </summary>
		private object m_LockObject = new object();
		/// <summary>
		/// IPv4 address that UpdateP2PConnections stamps into each active connection's ClientIp. On
		/// a transcoder board it stays empty until a System/IpChange event supplies one.
		/// </summary>
		private string m_CurrIp = string.Empty;

		#endregion Private Variables

		/// <summary>
		/// Initializes a new instance of the <see cref="VideoOutputManagerService"/> class.
		/// </summary>
		public VideoOutputManagerService() : base("videooutputmanager", true)
		{
			AddPropertyRegInfo("Count");
			AddPropertyRegInfo("ChangeAnalogFormatSupported");
			AddPropertyRegInfo("EnableH264Dma");
		}

		#region Service Callbacks

		/// <summary>
		/// </summary>
		public override bool InitializeDatabase()
		{
			try
			{
				// The two arrays pair by position: each XML resource is loaded into the
				// configuration table named at the same index. A new file therefore needs its
				// table name in the same slot of the second array.
				CreateDatabase(new string[] { "VideoOutputManagerServiceConfiguration.xml", "VideoOutputConfiguration.xml", "VideoDecoderConfiguration.xml", "VideoOutputTextConfiguration.xml", "P2PMediaOutputConnectionConfiguration.xml" },
											 new string[] { "VideoOutputManagerServiceConfiguration", "VideoOutputConfiguration", "VideoDecoderConfiguration", "VideoOutputTextConfiguration", "P2PMediaOutputConnectionConfiguration" },
											Resource.ResourceManager);

				// Loads the service's own settings, which back the EnableH264Dma property.
				// Outputs, decoders, overlays and connections retrieve their configurations
				// separately when a board starts.
				m_Configuration = Configuration.Retrieve("VideoOutputManagerService", GetType().Name, typeof(VideoOutputManagerServiceConfiguration), false);
			}
			catch
			{
				// Any failure while creating tables or loading settings marks the service critical
				// with an invalid data format code and returns false instead of throwing.
				HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
				HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.invalid_data_format);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Called by IonServer when initializing a service from the .dll initially loaded.
		/// </summary>
		public override bool Initialize()
		{
			try
			{
				// Base initialization runs first. If it fails, nothing native is created and the
				// service reports an internal error.
				if (base.Initialize() == false)
				{
					HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
					HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.internal_error);
					return false;
				}
				// Transcoder boards skip the system IP lookup, so m_CurrIp keeps its empty value
				// until OnIpChanged sets it.
				if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.Local) != BoardInfoBoardType.ION_M8_TRANSCODER)
				{
					SystemService SysService = ServiceManager.GetInstance().GetService("SystemService") as SystemService;
					m_CurrIp = SysService.IPv4Address;
				}
				// Create the video output manager
				m_UnmanagedInst = OutputLibWrap.VideoOutputManagerCreate();
				// A zero handle means the native manager was not created. Returning here leaves
				// nothing for Shutdown to delete.
				if (m_UnmanagedInst == IntPtr.Zero)
				{
					HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
					HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
					return false;
				}
			}
			catch (System.Exception e)
			{
				HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
				HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.internal_error);
				m_Logger.Log(TraceModule.MEDIA, "Initialization error", e);
				return false;
			}
			// Healthy is reported only after the base service, the IP lookup and the native
			// manager have all succeeded.
			HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
			return true;
		}

		/// <summary>
		/// Called by IonServer when uninitializing a loaded .dll
		/// </summary>
		public override void Shutdown()
		{
			// Deinitialize with BoardInfoBoard.Invalid reaches all active connections on every
			// board. The map is then cleared, so later UpdateP2PConnections calls find nothing to
			// push.
			lock (m_LockService)
			{
				UpdateP2PConnections(BoardInfoBoard.Invalid, P2PUpdateReason.Deinitialize);
				m_VideoConnections.Clear();
			}
			// The native manager is deleted only after the connections are torn down. Zeroing the
			// handle stops a second Shutdown from deleting it again.
			if (m_UnmanagedInst != IntPtr.Zero)
			{
				OutputLibWrap.VideoOutputManagerDelete(m_UnmanagedInst);
				m_UnmanagedInst = IntPtr.Zero;
			}
			base.Shutdown();
		}

		/// <summary>
		/// Retrieves the properties.
		/// </summary>
		/// <param name="propertyNames">A list containing the names of properties to get the information about</param>
		/// <param name="includePropertyAttribute">Indicates if the result will be containing the PropertyAttribute</param>
		/// <returns>List of properties</returns>
		public override List<Ion.Framework.Service.PropertyDescription> GetProperties(PropertyNameList propertyNames, bool includePropertyAttribute)
		{
			// Each requested name is resolved in three steps. First, a description registered with
			// the service manager under the alternate name is returned as is. Next,
			// GetPropertyInfo finds the component that owns the name. Finally, the service's own
			// public properties are tried. Results come back in request order, exactly one per
			// name.
			List<Ion.Framework.Service.PropertyDescription> tmpProperties = new List<Ion.Framework.Service.PropertyDescription>(propertyNames.Count);
			List<PropertyName>.Enumerator iter = propertyNames.GetEnumerator();
			IServiceManager serviceManager = ServiceManager.GetInstance();
			object instance = null;

			while (iter.MoveNext())
			{
				instance = null;
				PropertyName propertyName = iter.Current;
				Ion.Framework.Service.PropertyDescription property = null;
				PropertyInfo propInfo = null;

				try
				{
					// A registered description ends this iteration early. The continue skips the
					// shared Add at the bottom, so the name is still added only once.
					Ion.Framework.Service.PropertyDescription descr = serviceManager.GetPropertyDescription(propertyName.AlternateName);
					if (descr != null)
					{
						tmpProperties.Add(descr);
						continue;
					}
					// if we don't find, get info normally
					propInfo = GetPropertyInfo(propertyName.Name, propertyName.AlternateName, out instance);
					if (propInfo == null)
					{
						// GetPropertyInfo found nothing, so the plain name is looked up on this
						// service. When the alternate name points to a component that does not
						// declare the property, this lets a service-level property with the same
						// name answer instead.
						propInfo = GetType().GetProperty(propertyName.Name);
						if (propInfo == null)
						{
							property = GenerateUnknownPropertyDesc(propertyName.Name, propertyName.AlternateName);
						}
						else
						{
							property = new Ion.Framework.Service.PropertyDescription(propInfo, propertyName, this, includePropertyAttribute);
						}
					}
					else
					{
						property = new Ion.Framework.Service.PropertyDescription(propInfo, propertyName, instance, includePropertyAttribute);
					}
				}
				catch (NotSupportedException)
				{
					// NotSupportedException while a description is built reports notsupported, and
					// any other failure reports invalid. In both cases an entry is still added for
					// the name.
					if (property == null)
						property = new Ion.Framework.Service.PropertyDescription(propertyName, null);

					property.Status = AttributeStatus.notsupported;
				}
				catch
				{
					if (property == null)
						property = new Ion.Framework.Service.PropertyDescription(propertyName, null);

					property.Status = AttributeStatus.invalid;
				}
				tmpProperties.Add(property);
			}
			return tmpProperties;
		}

		/// <summary>
		/// Sets the properties.
		/// </summary>
		/// <param name="properties">List containing description of properties and new requested values</param>
		/// <returns>Returns the list of properties</returns>
		public override List<Ion.Framework.Service.PropertyDescription> SetProperties(List<Ion.Framework.Service.PropertyDescription> properties)
		{
			try
			{
				// Works in two passes. The first pass resolves, converts and assigns each value
				// and groups the changed names by owning instance. The second pass pushes each
				// group to its destination, reboots affected remote CPUs and raises one
				// ConfigurationChanged event for the whole batch. Status is rewritten in place on
				// each description, and the same list is returned.
				IEnumerator<Ion.Framework.Service.PropertyDescription> iter = properties.GetEnumerator();
				object instance = null;
				Dictionary<string, VideoOutputDecoderInfo> VidOutDecInfoDic = new Dictionary<string, VideoOutputDecoderInfo>();
				List<ConfigurationChangedInfo> configChangedList = new List<ConfigurationChangedInfo>();
				IServiceManager serviceManager = ServiceManager.GetInstance();

				while (iter.MoveNext())
				{
					PropertyInfo propInfo = null;
					Framework.Service.PropertyDescription prop = iter.Current;

					// find propInfo for this property
					Framework.Service.PropertyDescription descr = serviceManager.GetPropertyDescription(prop.AlternateName);
					// A registered description supplies both the PropertyInfo and the object that
					// owns it, so parsing the name is skipped.
					if (descr != null)
					{
						propInfo = descr.PropertyInfo;
						instance = descr.Instance; 
					}
                    // Otherwise the alternate name is parsed to find its owner. GetPropertyInfo
                    // overwrites instance through its out parameter, so the assignment of this
                    // just above does not survive.
                    if (propInfo == null )
					{
						instance = this;
						propInfo = GetPropertyInfo(iter.Current.Name, iter.Current.AlternateName, out instance);
					}
					// Only descriptions arriving with status ok are applied. Any other description
					// keeps its incoming status and gets no Namespace.
					if (propInfo == null)
					{// Property not supported by the specified object (MediaOutput)
						prop.Status = AttributeStatus.notsupported;
					}
					else if (prop.Status == AttributeStatus.ok || prop.Status == AttributeStatus.ok)
					{// Property is set as expected ready to go
						if (propInfo.CanWrite == true)
						{
							try
							{
								object val = null;
								// Enums are parsed from the value's text by name, and other types
								// go through Convert.ChangeType. A failed conversion, including a
								// non-string value for an enum, lands in the general catch and
								// reports invalid.
								if (propInfo.PropertyType.IsEnum)
								{
									val = Enum.Parse(propInfo.PropertyType, prop.Value as string);
								}
								else
								{
									val = Convert.ChangeType(prop.Value, propInfo.PropertyType);
								}

								// An equal current value yields nochange. It is not counted for
								// the destination push or for the event.
								if (Object.Equals(propInfo.GetValue(instance, null), val) != true)
								{
									propInfo.SetValue(instance, val, null);
									prop.Status = AttributeStatus.ok;

									// Changes are grouped under the owner's ToString text. The
									// first change for an owner creates its
									// VideoOutputDecoderInfo, and later ones append to the same
									// PropertyNameList.
									if (VidOutDecInfoDic.ContainsKey(instance.ToString()) == false)
									{
										VideoOutputDecoderInfo VidOutDecInfo = new VideoOutputDecoderInfo();
										VidOutDecInfo.Instance = instance;
										VidOutDecInfo.PNList.AddPropertyName(prop.Name);
										VidOutDecInfoDic.Add(instance.ToString(), VidOutDecInfo);
									}
									else
									{
										VidOutDecInfoDic[instance.ToString()].PNList.AddPropertyName(prop.Name);
									}

									// Each changed value also gets an entry for the
									// ConfigurationChanged event, recording the owner, the
									// reflected property, the alternate name and the reflected
									// name.
									var configChanged = new ConfigurationChangedInfo
									{
										Instance = instance,
										PropInfo = propInfo,
										AttributeName = iter.Current.AlternateName,
										PropertyName = propInfo.Name
									};

									configChangedList.Add(configChanged);
								}
								else
								{// Property is set to same value no need to do anything else
									prop.Status = AttributeStatus.nochange;
								}
							}
							catch (NotSupportedException)
							{
								prop.Status = AttributeStatus.notsupported;
							}
							catch
							{// Failure during set
								prop.Status = AttributeStatus.invalid;
								// After a failed set, Value is replaced with the current value as
								// text (null if the getter returns null), so the caller sees what
								// is actually in effect.
								prop.Value = propInfo.GetValue(instance, null)?.ToString();
							}
						}
						else // if (propInfo.CanWrite == true)
						{// Read only property trying to be set
							prop.Status = AttributeStatus.notwritable;
						}
						// save the actual owner of the property
						prop.Namespace = propInfo.ReflectedType.FullName;
					}
				}
				// Second pass. Groups owned by this service need no destination push. Other owners
				// are dispatched by interface, checked in the order output, decoder, text overlay.
				// Anything else is treated as a point-to-point connection.
				var iterator = VidOutDecInfoDic.GetEnumerator();
				List<BoardInfoBoardCpuInfo> RebootList = new List<BoardInfoBoardCpuInfo>();
				while (iterator.MoveNext())
				{
					if (iterator.Current.Value.Instance.GetType() != this.GetType())
					{
						if (iterator.Current.Value.Instance.GetType().GetInterface("IVideoOutput") != null)
						{
							(iterator.Current.Value.Instance as IVideoOutput).SetConfigToDestination(iterator.Current.Value.PNList);
						}
						else if (iterator.Current.Value.Instance.GetType().GetInterface("IVideoDecoder") != null)
						{
							IVideoDecoder decoder = (iterator.Current.Value.Instance as IVideoDecoder);
							decoder.SetConfigToDestination(iterator.Current.Value.PNList);
							// A remote CPU is queued for reboot when it is not on the main board,
							// is not already queued, and this decoder's changed names include
							// Decoder. Other decoder properties are applied without a reboot.
							if ((decoder.Base.ReferencedVideoOutput.RemoteCpu.BoardId != BoardInfoBoard.Main)
								&& !RebootList.Contains(decoder.Base.ReferencedVideoOutput.RemoteCpu))
							{
								if (iterator.Current.Value.PNList["Decoder"] != null)
								{
									RebootList.Add(decoder.Base.ReferencedVideoOutput.RemoteCpu);
								}
							}
						}
						else if (iterator.Current.Value.Instance.GetType().GetInterface("IVideoOutputText") != null)
						{
							(iterator.Current.Value.Instance as IVideoOutputText).SetConfigToDestination(iterator.Current.Value.PNList);
						}
						else
						{
							// A changed connection gets a new session id. All active connections
							// on its board are then pushed again with reason PeerChanged.
							P2PVideoOutputConnection p2pConn = iterator.Current.Value.Instance as P2PVideoOutputConnection;
							p2pConn.GenerateNewSessionId();
							UpdateP2PConnections((BoardInfoBoard)p2pConn.VideoOutput.BoardId, P2PUpdateReason.PeerChanged);
						}
					}
				}
				// Reboots are issued only after every group has been pushed: one per distinct CPU,
				// with reason CodeUpdate.
				if (RebootList.Count != 0)
				{
					for (int i = 0; i < RebootList.Count; i++)
					{
						CpuManager.CpuManagerRpcReboot(RebootList[i].BoardId, RebootList[i].CpuId, (uint)RebootInfo.CodeUpdate);
					}
				}
				// The event carries the whole batch, so a request that changed nothing raises no
				// event.
				if (configChangedList.Count != 0)
				{
					Ion.Framework.EventManagerArgs Args = new EventManagerArgs(ToString());
					Args["ChangedList"] = configChangedList;
					EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", Args);
				}
			}
			catch (Exception e)
			{
				// The error is logged and rethrown. Statuses already written and values already
				// set on components remain in place.
				IonLogger.GetInstance().Log(TraceModule.MEDIA, e);
				throw;
			}
			return properties;
		}

		/// <summary>
		/// Reloads the properties.  This will repopulate the properties with information new dependent on the instance name.
		/// </summary>
		/// <param name="propertyNames">A complete list of Property name to query</param>
		/// <returns>List Property attributes</returns>
		public override List<Ion.Framework.Service.PropertyDescription> ReloadProperties(PropertyNameList propertyNames)
		{
			// Owners are stamped on the names first, so each component can be given its own share
			// of the request. Results are concatenated in the order outputs, decoders, text
			// overlays, connections.
			List<Ion.Framework.Service.PropertyDescription> resultantProperties = new List<Ion.Framework.Service.PropertyDescription>(propertyNames.Count);
			SetPropertyOwner(propertyNames);

			// VideoOutput  Refresh 
			Dictionary<int, IVideoOutput>.Enumerator voIter = m_VideoOutputsUID.GetEnumerator();
			while (voIter.MoveNext())
			{
				PropertyNameList pnList = propertyNames.GetSubPropertyNameList(voIter.Current.Value);
				List<Ion.Framework.Service.PropertyDescription> results = voIter.Current.Value.Base.Refresh(pnList);
				resultantProperties.AddRange(results);
			}

			// VideoDecoder Refresh
			Dictionary<int, IVideoDecoder>.Enumerator vdIter = m_VideoDecoders.GetEnumerator();

			while (vdIter.MoveNext())
			{
				PropertyNameList pnList = propertyNames.GetSubPropertyNameList(vdIter.Current.Value);
				List<Ion.Framework.Service.PropertyDescription> results = vdIter.Current.Value.Base.Refresh(pnList);
				resultantProperties.AddRange(results);
			}

			// Video Output Text Refresh
			Dictionary<int, IVideoOutputText>.Enumerator osdIter = m_VideoText.GetEnumerator();
			while (osdIter.MoveNext())
			{
				PropertyNameList pnList = propertyNames.GetSubPropertyNameList(osdIter.Current.Value);
				List<Ion.Framework.Service.PropertyDescription> results = osdIter.Current.Value.Refresh(pnList);
				resultantProperties.AddRange(results);
			}

			// VideoConnections Refresh
			Dictionary<int, P2PVideoOutputConnection>.Enumerator vcIter = m_VideoConnections.GetEnumerator();
			while (vcIter.MoveNext())
			{
				PropertyNameList pnList = propertyNames.GetSubPropertyNameList(vcIter.Current.Value);
				List<Ion.Framework.Service.PropertyDescription> results = vcIter.Current.Value.Refresh(pnList);
				resultantProperties.AddRange(results);
			}

			return resultantProperties;
		}

		/// <summary>
		/// Saves the properties by calling persist for each component.
		/// </summary>
		/// <param name="propertyNames">The property names.</param>
		/// <returns></returns>
		public override List<Ion.Framework.Service.PropertyDescription> SaveProperties(PropertyNameList propertyNames)
		{
			// The base result is returned only when propertyNames is null. With a name list, it is
			// replaced by the per-component results gathered below.
			List<Ion.Framework.Service.PropertyDescription> properties = base.SaveProperties(propertyNames);

			if (propertyNames != null)
			{
				properties = new List<Ion.Framework.Service.PropertyDescription>(propertyNames.Count);
				SetPropertyOwner(propertyNames);
			}

			// Every component persists inside one ambient transaction. Complete runs only after
			// all Persist calls return, so an exception skips it and disposing the scope aborts
			// the transaction before the exception propagates.
			using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
			{
				try
				{
					// Save VideoOutput Properties
					Dictionary<int, IVideoOutput>.Enumerator voIter = m_VideoOutputsUID.GetEnumerator();
					while (voIter.MoveNext())
					{
						if (propertyNames != null)
						{
							PropertyNameList pnList = propertyNames.GetSubPropertyNameList(voIter.Current.Value);
							List<Ion.Framework.Service.PropertyDescription> results = voIter.Current.Value.Base.Persist(pnList);
							properties.AddRange(results);
						}
						else
						{
							// With no name list, each component is persisted with null and its
							// returned list is discarded.
							voIter.Current.Value.Base.Persist(null);
						}
					}

					// Save Decoders
					Dictionary<int, IVideoDecoder>.Enumerator vdIter = m_VideoDecoders.GetEnumerator();
					while (vdIter.MoveNext())
					{
						if (propertyNames != null)
						{
							PropertyNameList pnList = propertyNames.GetSubPropertyNameList(vdIter.Current.Value);
							List<Ion.Framework.Service.PropertyDescription> results = vdIter.Current.Value.Base.Persist(pnList);
							properties.AddRange(results);
						}
						else
						{
							vdIter.Current.Value.Base.Persist(null);
						}
					}

					// Save VideoOutputText
					Dictionary<int, IVideoOutputText>.Enumerator osdIter = m_VideoText.GetEnumerator();
					while (osdIter.MoveNext())
					{
						if (propertyNames != null)
						{
							PropertyNameList pnList = propertyNames.GetSubPropertyNameList(osdIter.Current.Value);
							List<Ion.Framework.Service.PropertyDescription> results = osdIter.Current.Value.Persist(pnList);
							properties.AddRange(results);
						}
						else
						{
							osdIter.Current.Value.Persist(null);
						}
					}

					// Save Connections
					Dictionary<int, P2PVideoOutputConnection>.Enumerator vcIter = m_VideoConnections.GetEnumerator();
					while (vcIter.MoveNext())
					{
						if (propertyNames != null)
						{
							PropertyNameList pnList = propertyNames.GetSubPropertyNameList(vcIter.Current.Value);
							List<Ion.Framework.Service.PropertyDescription> results = vcIter.Current.Value.Persist(pnList);
							properties.AddRange(results);
						}
						else
						{
							vcIter.Current.Value.Persist(null);
						}
					}

					ts.Complete();
				}
				catch
				{
					throw;
				}
			}
			return properties;
		}

		/// <summary>
		/// Gets the property info.  Given a PropertyName return the PropertyInfo and an instance
		/// of the object that the property is implemented in.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="alternatePropertyName">Alternate name of the property.</param>
		/// <param name="instance">The instance.</param>
		/// <returns>Returns a PropertyInfo instance for the object requested or null if name is invalid</returns>
		protected override PropertyInfo GetPropertyInfo(string propertyName, string alternatePropertyName, out object instance)
		{
			// The component selected by the name answers, and the output answers only when no
			// decoder, connection or overlay was found. Any exception, including one from a
			// malformed name, is swallowed, and the method then returns a null PropertyInfo with a
			// null instance.
			PropertyInfo pi = null;
			instance = null;
			IVideoOutput videoOutput = null;
			IVideoDecoder videoDecoder = null;
			IP2PMediaOutputConnection p2pConn = null;
			IVideoOutputText osd = null;
			try
			{
				GetVideoOutputObjects(alternatePropertyName, out videoOutput, out videoDecoder, out p2pConn, out osd);
				// No output matched. GetVideoOutputObjects reports a non-existent decoder the same
				// way, so the property is looked up on the service itself.
				if (videoOutput == null)
				{
					pi = GetType().GetProperty(propertyName);
					if (pi != null)
						instance = this;
					return pi;
				}

				if (videoDecoder != null)
				{
					pi = videoDecoder.GetType().GetProperty(propertyName);
					instance = videoDecoder;
				}
				else if (p2pConn != null)
				{
					pi = p2pConn.GetType().GetProperty(propertyName);
					instance = p2pConn;
				}
				else if (osd != null)
				{
					pi = osd.GetType().GetProperty(propertyName);
					instance = osd;
				}
				else
				{
					// An unknown connection or overlay number leaves those out values null, so
					// such names fall through to the output's own properties.
					pi = videoOutput.GetType().GetProperty(propertyName);
					instance = videoOutput;
				}
			}
			catch
			{
			}
			return pi;
		}

		/// <summary>
		/// Gets a list of instance names of for the component type that are specified.  Examples are TS3 VO of ION-X
		/// </summary>
		/// <param name="componentName">Component type to query the service for (such as VID of ION-X) </param>
		/// <returns>Returns a list </returns>
		public override string[] GetInstanceNames(string componentName)
		{
			// For any component name except the manager's own, returns one entry per output, as
			// its ToString text in dictionary order. Asking for "videooutputmanager", in any
			// letter case, returns null rather than an empty array.
			Dictionary<string, IVideoOutput>.Enumerator komponentIter = m_VideoOutputs.GetEnumerator();
			string[] sarr = null;
			int count = 0;

			if (String.Compare(componentName, "videooutputmanager", true) != 0)
			{
				sarr = new string[m_VideoOutputs.Count];
				while (komponentIter.MoveNext())
				{
					sarr[count] = komponentIter.Current.Value.ToString();
					count++;
				}
			}

			return sarr;
		}

		/// <summary>
		/// Determines whether the specified alternateProperty name is a valid component.
		/// </summary>
		/// <param name="alternatePropertyName">Componenent Name the alternate property name (i.e. for mcs/video/0 => "idvout_0")</param>
		public override bool IsComponentValid(string alternatePropertyName)
		{
			IVideoOutput outComponent;
			String[] splitInstanceName = null;

			// Unlike GetVideoOutputObjects, this requires an explicit "board:slot" output part and
			// splits only on '.'. A name without ':' or without a sub-part returns false.
			splitInstanceName = alternatePropertyName.Split('.');
			// Example: "idvout_3:0.p2pconnection_1" splits into "idvout_3:0" and
			// "p2pconnection_1". The first part gives "3:0", which must be a key of
			// m_VideoOutputs.
			String[] parsedName = splitInstanceName[0].Split('_');
			if (parsedName == null || parsedName.Length <= 1 || splitInstanceName.Length <= 1)
				return false;

			String[] voNameBreakUp = null;
			voNameBreakUp = parsedName[1].Split(':');
			if (voNameBreakUp.Length <= 1)
				return false;
			String voName = voNameBreakUp[0] + ":" + voNameBreakUp[1];
			if (m_VideoOutputs.ContainsKey(voName) == false)
				return false;

			outComponent = m_VideoOutputs[voName];
			if (outComponent == null)
				return false;

			// The second part is tried as a decoder type name, then as "p2pconnection_N" or
			// "osd_N". A non-numeric N makes Int32.Parse throw to the caller.
			if (Enum.IsDefined(typeof(VideoDecoderType), splitInstanceName[1]))
			{
				VideoDecoderType decType = (VideoDecoderType)Enum.Parse(typeof(VideoDecoderType), splitInstanceName[1]);
				if (outComponent.Base.GetVideoDecoder(decType) != null)
					return true;
			}
			else if (splitInstanceName[1].StartsWith("p2pconnection_"))
			{
				int p2pNum = Int32.Parse((splitInstanceName[1].Split("_".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))[1]);
				if (outComponent.Base.GetP2PConnection(p2pNum) != null)
					return true;
			}
			else if (splitInstanceName[1].StartsWith("osd_"))
			{
				int osdNum = Int32.Parse((splitInstanceName[1].Split("_".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))[1]);
				if (outComponent.Base.GetVideoOutputText(osdNum) != null)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Exports the configuration for all registered properties via StreamWriter.
		/// </summary>
		/// <param name="writer">StreamWriter to be Exported To</param>
		/// <param name="memory">if true, exports the current values that are in use now, otherwise exports values in the database </param>
		public override void ExportConfiguration(StreamWriter writer, bool memory)
		{
			// Writes the service settings, then outputs, decoders, connections and text overlays,
			// in that order. With memory false, only the first entry of each collection is
			// written; with memory true, all entries are written.
			if (m_Configuration != null)
			{
				m_Configuration.Export(writer, memory);
			}

			Dictionary<string, IVideoOutput>.Enumerator voIter = m_VideoOutputs.GetEnumerator();
			while (voIter.MoveNext())
			{
				voIter.Current.Value.Export(writer, memory);
				if (!memory)
					break;
			}
			Dictionary<int, IVideoDecoder>.Enumerator dIter = m_VideoDecoders.GetEnumerator();
			while (dIter.MoveNext())
			{
				dIter.Current.Value.Export(writer, memory);
				if (!memory)
					break;
			}
			Dictionary<int, P2PVideoOutputConnection>.Enumerator cIter = m_VideoConnections.GetEnumerator();
			while (cIter.MoveNext())
			{
				cIter.Current.Value.Export(writer, memory);
				if (!memory)
					break;
			}
			Dictionary<int, IVideoOutputText>.Enumerator osdIter = m_VideoText.GetEnumerator();
			while (osdIter.MoveNext())
			{
				osdIter.Current.Value.Export(writer, memory);
				if (!memory)
					break;
			}
		}

		/// <summary>
		/// Validate any new properties that are being set
		/// </summary>
		/// <returns></returns>
		public override bool Validate()
		{
			// Always reports the pending values as valid.
			return true;
		}

		#endregion Service Callbacks

		#region IVideoOutputManager Members

		/// <summary>
		/// Start video streaming
		/// </summary>
		/// <param name="identifier">Video Output Identifier "IDVOut:Slot"</param>
		/// <param name="ip">IP Address of the recipient of the video</param>
		/// <param name="port">Port number of the recipient of the video</param>
		/// <returns></returns>
		public int Start(string identifier, string ip, int port)
		{
			IVideoOutput videoOutput = null;
			IVideoDecoder videoDecoder = null;
			P2PVideoOutputConnection conn = null;
			IVideoOutputText osd = null;

			try
			{
				IP2PMediaOutputConnection p2pConn = null;
				GetVideoOutputObjects(identifier, out videoOutput, out videoDecoder, out p2pConn, out osd);
				if (videoOutput == null || videoDecoder == null)
					throw new InvalidDataException("Invalid output/decoder");
				// The connection number comes from the decoder type's name: the segment after its
				// first underscore is parsed, so a type whose name ends in "_2" selects connection
				// 2 of the same output. A name without an underscore throws here, and the
				// exception is logged and rethrown below.
				int sessId = int.Parse(videoDecoder.VideoDecoderType.ToString().Split("_".ToCharArray())[1]);
				// The cast yields null for a connection of another type, which is reported the
				// same way as a missing number.
				conn = videoOutput.Base.GetP2PConnection(sessId) as P2PVideoOutputConnection;
				if (conn == null)
					throw new InvalidDataException("Invalid connection");

				lock (m_LockService)
				{
					// The address is validated only after the lock is taken. The port is not
					// checked.
					if ((IPAddressEx.TryParse(ip)) == null)
						throw new InvalidDataException("Invalid ip");

					// if was already streaming to somewhere else, stop that stream
					if (conn.Enabled == true)
					{
						// An enabled connection is first disabled and pushed, so the old peer is
						// dropped before the new address is written. A failed push is logged but
						// does not stop the new start.
						conn.Enabled = false;
						if (!UpdateP2PConnections((BoardInfoBoard)conn.VideoOutput.BoardId, P2PUpdateReason.PeerChanged))
						    IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.ERROR, "Unable to close connection {0}", conn.InstanceName);
					}
					conn.Enabled = true;
					conn.DstAddress = ip;
					// The cast keeps only the low 16 bits, so a port of 65536 becomes 0 and 70000
					// becomes 4464.
					conn.DstPort = (ushort)port;
                    conn.ConnectionType = "passive";

                    // A new session id is generated on every start. This id is what the method
                    // returns and what Stop later matches.
                    conn.GenerateNewSessionId();
					// If the connection manager reports no update, the connection is disabled and
					// pushed again before the exception is thrown, so a failed start leaves the
					// connection off.
					if (!UpdateP2PConnections((BoardInfoBoard)conn.VideoOutput.BoardId, P2PUpdateReason.PeerChanged))
					{
						conn.Enabled = false;
						UpdateP2PConnections((BoardInfoBoard)conn.VideoOutput.BoardId, P2PUpdateReason.PeerChanged);
						throw new InvalidDataException(String.Format("Unable to establish a passive connection with {0} - port {1}", conn.DstAddress, conn.DstPort));
					}
				}
			}
			catch (Exception e)
			{
				IonLogger.GetInstance().Log(TraceModule.MEDIA, e);
				throw;
			}
			return conn.SessionId;
		}

		/// <summary>
		/// Stop video streaming
		/// </summary>
		/// <param name="sessionId">Session ID</param>
		/// <returns>True if stream was stopped, false otherwise</returns>
		public bool Stop(int sessionId)
		{
			bool ret = false;
			try
			{
				lock (m_LockService)
				{
					// Only active connections are scanned. The first match is disabled, given a
					// new session id so the old id no longer matches, and pushed for its board. An
					// unknown id returns false.
					foreach (P2PVideoOutputConnection conn in m_VideoConnections.Values)
					{
						if (conn.SessionId == sessionId)
						{
						    ret = true;
							conn.Enabled = false;
							conn.GenerateNewSessionId();
							UpdateP2PConnections((BoardInfoBoard)conn.VideoOutput.BoardId, P2PUpdateReason.PeerChanged);
							break;
						}
					}
				}
			}
			catch (Exception e)
			{
				// Failures are logged and swallowed. Because ret is set before the connection is
				// changed, an exception after a match still returns true.
				IonLogger.GetInstance().Log(TraceModule.MEDIA, e);
			}
			return ret;
		}
		#endregion IVideoOutputManager Members

		#region Event Subscribers

		/// <summary>
		/// Will be called if the event System/BoardStarted is fired
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="topicName">Name of the topic.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		[EventSubscriber("System/BoardStarted")]
		public void OnCpuStart(object sender, String topicName, EventArgs e)
		{
			// Board ids of 100 and above return right after logging, which also skips
			// ProfilerHelper.Stop and the InstancesUpdated event. Otherwise IsNew chooses between
			// building the board's objects and re-syncing its decoder slots, and InstancesUpdated
			// then tells clients to fetch instance names again.
			ProfilerHelper.Start("OnCpuStart","VideoOutputManagerService");
			EventManagerArgs eventArgs = (EventManagerArgs)e;
			IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.INFO, "Board {0} started.", eventArgs[EventArgsNames.BoardId]);
			Boolean isNew = Convert.ToBoolean(eventArgs[EventArgsNames.IsNew]);
			if (Convert.ToInt32(eventArgs[EventArgsNames.BoardId]) >= 100)
				return; // 100+ are external boards.
			// The raw BoardId argument is passed on and cast to BoardInfoBoard inside SetupVideo.
			SetupVideo(eventArgs[EventArgsNames.BoardId], isNew);
			eventArgs = new EventManagerArgs(GetType().Name);
			EventManager.GetInstance().Fire(this, "System/InstancesUpdated", eventArgs);
			ProfilerHelper.Stop("OnCpuStart", "VideoOutputManagerService");
		}

		/// <summary>
		/// Will be called if the event System/BoardStopped is fired
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="topicName">Name of the topic.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		[EventSubscriber("System/BoardStopped")]
		public void OnCpuStop(object sender, String topicName, EventArgs e)
		{
			// The board's connections are deinitialized before its objects are removed and
			// disposed, and clients are then told to refresh instance names.
			EventManagerArgs eventArgs = (EventManagerArgs)e;
			IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.INFO, "Board {0} stopped.", eventArgs[EventArgsNames.BoardId]);
			RemoveVideo(eventArgs[EventArgsNames.BoardId]);
			eventArgs = new EventManagerArgs(GetType().Name);
			EventManager.GetInstance().Fire(this, "System/InstancesUpdated", eventArgs);
		}

		/// <summary>
		/// Will be called if the event RTSP/StreamLiveness is fired
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="topicName">Name of the topic.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		[EventSubscriber("RTSP/StreamLiveness")]
		public void OnRtspStreamLiveness(object sender, String topicName, EventArgs e)
		{
			EventManagerArgs eventArgs = (EventManagerArgs)e;
			ILedManager ledManager = LedManager.GetInstance();
			bool alive = true;
			// if there is an active connection, just mark the active client liveness
			UInt32 streamId = (UInt32)eventArgs["StreamId"];
            // Only aggregator IP streams are handled. Events for other stream types are ignored
            // entirely, including the LED streamer count.
            if (StreamIdGenerator.GetStreamType(streamId) == StreamIdGeneratorStreamType.AggregatorIp)
            {
                // IsAlive must be exactly "yes" or "no". Any other value is logged at debug level
                // and treated as alive, so it still adds a streamer.
                if (eventArgs["IsAlive"] as string == "yes")
                {
                    alive = true;
                }
                else if (eventArgs["IsAlive"] as string == "no")
                {
                    alive = false;
                }
                else
                {
                    IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.DEBUG, "Unknown/invalid event argument IsAlive = {0}", eventArgs["IsAlive"] as string);
                }

                if (alive)
                {
                    ledManager.AddStreamer();
                }
                else
                {
                    ledManager.RemoveStreamer();
                }

                // Only enabled connections without an active client take part. The first one whose
                // StreamId matches gets the passive liveness value.
                lock (m_LockObject)
                {
			        foreach (P2PVideoOutputConnection conn in m_VideoConnections.Values)
			        {
			            if (conn != null && conn.Enabled == true && conn.ActiveClient == null)
			            {
			                if (conn.StreamId == streamId)
			                {
				                conn.SetPassiveLiveness(alive);
				                break;
			                }
			            }
			        }
		        }
		        // The decoder is found by StreamManagerStreamId in a snapshot of the values. A
		        // match sets the native active flag to 1 or 0 and the native stream status to
		        // connected or disconnected.
		        lock(m_VideoDecoders)
		        {
                    IVideoDecoder decoder = null;
                    List<IVideoDecoder> decs = new List<IVideoDecoder>(m_VideoDecoders.Values);
                    for (int i  = 0; (i < decs.Count) && (decoder == null); i++)
                    {
                        if (decs[i].StreamManagerStreamId == streamId)
                        {
                            decoder = decs[i];
                        }
                    }
                    if (decoder != null)
			        {
				        OutputLibWrap.VideoOutputManagerSetDecoderActiveState(m_UnmanagedInst, 
    																		decoder.Base.ReferencedVideoOutput.RemoteCpu.BoardId, 
																		    decoder.Base.ReferencedVideoOutput.RemoteCpu.CpuId, 
																		    decoder.Base.ReferencedVideoOutput.BoardInput, 
																		    decoder.InternalId, 
																		    (alive ? 1u : 0u)
											    					    );
    					OutputLibWrap.VideoOutputManagerSetStreamState(decoder.Base.ReferencedVideoOutput.RemoteCpu.BoardId,
											    decoder.Base.ReferencedVideoOutput.RemoteCpu.CpuId,
											    decoder.Base.ReferencedVideoOutput.BoardInput,
											    decoder.InternalId,
											    (alive ? StreamStatus.STREAMSTATUS_CONNECTED : StreamStatus.STREAMSTATUS_DISCONNECTED));
			        }
		        }   
            }
		}

		/// <summary>
		/// Called when the network IP changes
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="topicName">Name of the topic.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		[EventSubscriber("System/IpChange")]
		public void OnIpChanged(object sender, String topicName, EventArgs e)
		{
			EventManagerArgs eventArgs = (EventManagerArgs)e;
			// A missing or non-string newIp leaves m_CurrIp null. All active connections on every
			// board are then pushed with reason IpChange, which also stamps the new address into
			// each one.
			m_CurrIp = eventArgs["newIp"] as string;
			UpdateP2PConnections(BoardInfoBoard.Invalid, P2PUpdateReason.IpChange);
		}

		/// <summary>
		/// Called when a video decoder stalls
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="topicName">Name of the topic.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		[EventSubscriber("VideoOutput/DecoderStalled")]
		public void OnDecoderStall(object sender, String topicName, EventArgs e)
		{
			EventManagerArgs eventArgs = (EventManagerArgs)e;
			uint id = (uint)eventArgs["DecId"];
			// Only aggregator IP streams are restarted. A decoder and a connection with the
			// stalled id must both exist; the connection is then disabled, pushed, and re-enabled
			// and pushed again after the wait.
			if (StreamIdGenerator.GetStreamType(id) == StreamIdGeneratorStreamType.AggregatorIp)
			{
			    lock (m_VideoDecoders)
			    {
				    IVideoDecoder decoder = null;
				    P2PVideoOutputConnection conn = null;
				    List<IVideoDecoder> decs = new List<IVideoDecoder>(m_VideoDecoders.Values);
				    for (int i  = 0; (i < decs.Count) && (decoder == null); i++)
				    {
					    if (decs[i].StreamManagerStreamId == id)
					    {
						    decoder = decs[i];
					    }
				    }
    				
				    // This loop has no break, so when several connections share the id, the last
				    // one enumerated is used.
				    foreach (P2PVideoOutputConnection s_conn in m_VideoConnections.Values)
				    {
					    if (s_conn.StreamId == id)
					    {
						    conn = s_conn;
					    }
				    }
				    if (decoder != null && conn != null)
				    {
					    conn.Enabled = false;
					    UpdateP2PConnections((BoardInfoBoard)conn.VideoOutput.BoardId, P2PUpdateReason.PeerChanged);
					    // The wait blocks the calling thread for 4000 ms while the lock on
					    // m_VideoDecoders is held, so the liveness and connection-state handlers
					    // wait as well.
					    Thread.Sleep(4000);
					    conn.Enabled = true;
					    UpdateP2PConnections((BoardInfoBoard)conn.VideoOutput.BoardId, P2PUpdateReason.PeerChanged);
				    }
			    }
			}
		}

		/// <summary>
		/// Called when a video decoder P2P Connection changes
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="topicName">Name of the topic.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		[EventSubscriber("VideoOutput/ActiveConnStateChanged")]
		public void OnActiveConnectionStateChange(object sender, String topicName, EventArgs e)
		{
			EventManagerArgs eventArgs = (EventManagerArgs)e;
			EventManagerArgs Args = null;
			// First finds the connection whose active client carries this stream, builds a sender
			// name from it and records whether it is enabled. It then sets the decoder's native
			// stream state and finally re-raises the event under that sender. With no matching
			// connection, enabled stays false and nothing is re-raised.
			uint stream = (uint)eventArgs["stream"];
			string state = (string)eventArgs["state"];
			bool enabled = false;
			lock (m_LockObject)
			{
				foreach (P2PVideoOutputConnection conn in m_VideoConnections.Values)
				{
					if (conn.ActiveClient != null && conn.ActiveClient.StreamId == stream)
					{
						enabled = conn.Enabled;
						String VideoOutputId = (conn.VideoOutput as VideoOutput).ToString();
						// A trailing ":0" is dropped, so output "3:0" with connection instance
						// name X gives the sender "3.X".
						if (VideoOutputId.EndsWith(":0"))
						{
							VideoOutputId = VideoOutputId.Remove(VideoOutputId.Length - 2);
						}
						sender = string.Format("{0}.{1}", VideoOutputId, conn.InstanceName);
						Args = new EventManagerArgs(eventArgs, (string)sender);
						break;
					}
				}
			}
			{
				lock (m_VideoDecoders)
				{
					IVideoDecoder decoder = null;
					List<IVideoDecoder> decs = new List<IVideoDecoder>(m_VideoDecoders.Values);
					for (int i = 0; (i < decs.Count) && (decoder == null); i++)
					{
						if (decs[i].StreamManagerStreamId == stream)
						{
							decoder = decs[i];
						}
					}


					if (decoder != null)
					{
						// Only Connected and NotConnected change native state. The listed error
						// and connecting states, and any unlisted text, leave it unchanged.
						StreamStatus sState = StreamStatus.STREAMSTATUS_CONNECTED;
						switch (state)
						{
							case "Unauthorized":
							case "Connecting":
							case "Invalid":
							case "ServerNotFound":
							case "UriNotFound":
							case "UnsupportedCompression":
								break;
							case "Connected":
								sState = StreamStatus.STREAMSTATUS_CONNECTED;
								OutputLibWrap.VideoOutputManagerSetStreamState(decoder.Base.ReferencedVideoOutput.RemoteCpu.BoardId,
										decoder.Base.ReferencedVideoOutput.RemoteCpu.CpuId,
										decoder.Base.ReferencedVideoOutput.BoardInput,
										decoder.InternalId,
										sState);
								break;

							case "NotConnected":
								// A lost stream is shown as connecting while the matching
								// connection is enabled, and as not connected otherwise, including
								// when no connection matched.
								sState = enabled ? StreamStatus.STREAMSTATUS_CONNECTING : StreamStatus.STREAMSTATUS_NOTCONNECTED;
								OutputLibWrap.VideoOutputManagerSetStreamState(decoder.Base.ReferencedVideoOutput.RemoteCpu.BoardId,
										decoder.Base.ReferencedVideoOutput.RemoteCpu.CpuId,
										decoder.Base.ReferencedVideoOutput.BoardInput,
										decoder.InternalId,
										sState);
								break;
						}
					}
				}
			}
			if (Args != null)
			{
				RaiseOnEventFired((string)sender, topicName, Args);
			}
		}
		#endregion Event Subscribers

		#region Public Methods

		/// <summary>
		/// Returns the video output for a given ID if we know about it. Throws otherwise
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public IVideoOutput GetVideoOutput(int id)
		{
			// The dictionary indexer throws KeyNotFoundException for an unknown id instead of
			// returning null.
			return m_VideoOutputsUID[id];
		}
		#endregion Public Methods

		#region Properties

		// Include: Name="Count", Type="Int" Description="" getter="true" readOnly="true" Persistable="false" Transferrable="false"
		/// <summary>
		/// Gets the number of video outputs created
		/// </summary>
		[Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.count", IsPublic = false, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoOutputManagerService", IsExportable = false)]
		public int Count
		{
			get
			{
				int count = 0;
				int boardId = 0;
				// The board comes from the "tid" binding in the call context and defaults to board
				// 0 when none is present. The result sums the VideoDecoderList sizes of the
				// outputs on that board.
				if (AltetixCallContext.GetInstance()["tid"] != null)
				{
					boardId = (AltetixCallContext.GetInstance()["tid"] as IListenerBindingInfo).BoardId;
				}
				foreach (IVideoOutput vo in m_VideoOutputsUID.Values)
				{
					if (vo.BoardId == boardId)
					{
						count += vo.VideoDecoderList.Count;
					}
				}
				return count;
			}
		}

		// Include: Name="ChangeAnalogFormatSupported", Type="Bool" Description="" getter="true"
		/// <summary>
		/// Gets a value indicating whether this <see cref="VideoOutputManagerService"/> is changeanalogformatsupported.
		/// </summary>
		/// <value>
		///   <c>true</c> if changeanalogformatsupported; otherwise, <c>false</c>.
		/// </value>
		[Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.changeanalogformatsupported", IsPublic = false, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoOutputManagerService", IsExportable = false)]
		public bool ChangeAnalogFormatSupported
		{
			// A constant false; the property has no setter.
			get { return false; }
		}

		/// <summary>
		/// Gets or sets whether to enable H264 hardware decode.
		/// </summary>
		[Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.enableh264dma", ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "VideoOutputManagerService")]
		public bool EnableH264Dma
		{
			get
			{
				// Read from the settings loaded in InitializeDatabase. Convert.ToBoolean of a null
				// entry yields false.
				return Convert.ToBoolean(m_Configuration["EnableH264Dma"]);
			}
			set
			{
				bool oldValue = Convert.ToBoolean(m_Configuration["EnableH264Dma"]);

				// Only a real change is stored. Turning the setting on switches each active
				// decoder to H264, and turning it off leaves decoders unchanged. Decoders in
				// m_UnusedVideoDecoders are not touched here.
				if (value != oldValue)
				{
					m_Configuration["EnableH264Dma"] = value;
					// switch all the decoders to H264 when this setting gets enabled
					if (value)
					{
						foreach (IVideoDecoder dec in m_VideoDecoders.Values)
						{
							(dec as VideoDecoder).Decoder = "H264";
						}
					}
				}
			}
		}
		#endregion Properties

		#region Private Methods

		/// <summary>
		/// Builds or re-syncs the board's objects, then brings up the native outputs in two phases:
		/// every output on the board is created and configured first, and outputs are started only
		/// if all creations succeeded. Point-to-point connections are initialized last, outside the
		/// lock, and only on success.
		/// </summary>
		private void SetupVideo(Object context, Boolean isNew)
		{
			bool Succ = true;
			BoardInfoBoard BoardId = (BoardInfoBoard)context;
			IonLogger.GetInstance().Log(TraceModule.MEDIA, Framework.Logging.TraceLevel.DEBUG, "Setup Video Output for board: {0}", new object[1] { BoardId.ToString() });
			lock (m_LockObject)
			{
				// Order matters: decoders are built for outputs already in m_VideoOutputsUID,
				// overlays for outputs in m_VideoOutputs, and connections for the decoders just
				// created. The builders' return values are ignored.
				if (isNew)
				{
					CreateVideoOutput(BoardId);
					CreateVideoDecoder(BoardId);
					CreateVideoOutputText(BoardId);
					CreateP2PVideoConnection(BoardId);
				}
				else
				{
					UpdateDecodersNConnections(BoardId);
				}
				Dictionary<int, IVideoOutput>.Enumerator iter = m_VideoOutputsUID.GetEnumerator();
				List<IVideoOutput> outList = new List<IVideoOutput>();
				while (iter.MoveNext())
				{
					IVideoOutput cur = iter.Current.Value;
					if (cur.BoardId == (int)BoardId)
					{
						MediaProviderRpcVideoOutDecoderCount decCnt;

						// A 1x1 layout requests one native decoder; any other layout string
						// requests four.
						if (cur.Layout.CompareTo("1x1") == 0)
						{
							decCnt = MediaProviderRpcVideoOutDecoderCount.DEC_COUNT_1;
						}
						else
						{
							decCnt = MediaProviderRpcVideoOutDecoderCount.DEC_COUNT_4;
						}
						uint codecList = 0;
						// This loops over the active decoders of cur only.
						foreach (IVideoDecoder decoder in cur.Base.VideoDecoderList)
						{
							MediaProviderRpcVideoCodec decCodec;
							if (String.Compare(decoder.Codec, "H264", true) == 0)
							{
								decCodec = MediaProviderRpcVideoCodec.H264;
							}
							else
							{
								decCodec = MediaProviderRpcVideoCodec.JPEG;
							}

							// Each active decoder's codec fills its own 4-bit field at InternalId
							// * 4, because multiplication binds tighter than the shift; decoders 0
							// and 2 therefore use bits 0–3 and 8–11. Only "H264", in any letter
							// case, maps to H264; everything else is sent as JPEG.
							codecList |= ((uint)decCodec) << decoder.InternalId * 4;
						}
						// A non-zero result reboots the output's board and ends the loop. Later
						// outputs are not created, no output on this board is started, and
						// connections are not initialized.
						if (OutputLibWrap.VideoOutputManagerCreateOutput(m_UnmanagedInst, cur.RemoteCpu.BoardId, cur.RemoteCpu.CpuId, cur.BoardInput, decCnt, codecList) != 0)
						{
							CpuManager.GetInstance().RebootBoard((int)cur.RemoteCpu.BoardId, RebootInfo.ThreadManagerFatalError);
							IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.ERROR,
								"Creation of output {0} on board:cpu {1}:{2} failed, Board rebooted", cur.BoardInput, cur.RemoteCpu.BoardId, cur.RemoteCpu.CpuId);
							Succ = false;
							break;
						}
						// Configuration pushes are best effort: a failure for the output, a
						// decoder or an overlay is logged and the rest are still sent.
						try
						{
							cur.SetConfigToDestination(null);
						}
						catch (Exception e)
						{
							IonLogger.GetInstance().Log(TraceModule.MEDIA, e);
						}
						foreach (IVideoDecoder dec in cur.Base.VideoDecoderList)
						{
							try
							{
								dec.SetConfigToDestination(null);
							}
							catch (Exception e)
							{
								IonLogger.GetInstance().Log(TraceModule.MEDIA, e);
							}
						}
						foreach (IVideoOutputText osd in cur.Base.VideoOutputTextList)
						{
							try
							{
								osd.SetConfigToDestination(null);
							}
							catch (Exception e)
							{
								IonLogger.GetInstance().Log(TraceModule.MEDIA, e);
							}
						}
						// Only outputs that were created and configured are collected for the
						// start phase.
						outList.Add(cur);
					}
				}
				if (Succ)
				{
					foreach (IVideoOutput s in outList)
					{
						OutputLibWrap.VideoOutputManagerStartOutput(m_UnmanagedInst, s.RemoteCpu.BoardId, s.RemoteCpu.CpuId, s.BoardInput);
					}
				}
			}
			if (Succ)
			{
				UpdateP2PConnections(BoardId, P2PUpdateReason.Initialize);
			}
		}

		private void RemoveVideo(Object context)
		{
			BoardInfoBoard BoardId = (BoardInfoBoard)context;
			// Deinitializing first lets the connection manager handle the board's connections
			// while they are still in m_VideoConnections. RemoveVideoOutput then drops and
			// disposes them.
			UpdateP2PConnections(BoardId, P2PUpdateReason.Deinitialize);
			RemoveVideoOutput(BoardId);
		}

		/// <summary>
		/// p2p sink state change
		/// </summary>
		/// <param name="boardId"></param>
		/// <returns></returns>
		public bool UpdateP2PConnections(BoardInfoBoard boardId, P2PUpdateReason reason)
		{
			// Every active connection gets the current IP in ClientIp, even those on other boards.
			// Only connections on boardId, or all connections for BoardInfoBoard.Invalid, are sent
			// to the manager. The result is true when the summed returns are non-zero, so a board
			// with no active connections gives false.
			IP2PConnectionManager manager = P2PConnectionManager.GetInstance();
			int cnt = 0;
			foreach (P2PVideoOutputConnection conn in m_VideoConnections.Values)
			{
				conn.ClientIp = m_CurrIp;
				if ((conn.VideoOutput.BoardId == (int)boardId) || (boardId == BoardInfoBoard.Invalid))
				{
					cnt += manager.UpdateMediaOutputConnection(conn, reason);
				}
			}
			return (cnt != 0);
		}

		/// <summary>
		/// Turns an alternate name into the objects it addresses, leaving all out values null when
		/// no output matches. Example: "/idvout_3/p2pconnection_2" loses its leading slash and
		/// splits on '/' into "idvout_3" and "p2pconnection_2", giving output key "3:0" and
		/// connection 2. A name with no second segment throws IndexOutOfRangeException once its
		/// output is found.
		/// </summary>
		private void GetVideoOutputObjects(string alternatePropertyName, out IVideoOutput videoOutput, out IVideoDecoder videoDecoder, out IP2PMediaOutputConnection p2pConn, out IVideoOutputText osd)
		{
			videoOutput = null;
			videoDecoder = null;
			p2pConn = null;
			osd = null;

			string[] splitInstanceName = null;

			// The nesting test uses IndexOf > 0, so the leading slash is removed first for
			// "/idvout_3/..." to count as nested.
			if (alternatePropertyName.StartsWith("/"))
				alternatePropertyName = alternatePropertyName.Remove(0, 1);
			// determine whether this is nested property 
			if (alternatePropertyName.IndexOf('/') > 0)
			{
				// this is nested property
				splitInstanceName = alternatePropertyName.Split('/');
			}
			else
			{
				splitInstanceName = alternatePropertyName.Split('.');
			}

			// A first segment without an underscore gives a single part, and the method returns
			// with everything null.
			String[] parsedName = splitInstanceName[0].Split('_'); // split based on idvout_0/1 => "idvout",0/1
			if (parsedName == null || parsedName.Length <= 1)
				return;

			String[] voNameBreakUp = null;
			if (parsedName[1].Contains(":") == true)
			{
				voNameBreakUp = parsedName[1].Split(':');
			}
			else
			{// alternate names were generated before the VO was loaded
				// A bare number is read as slot 0, so "idvout_3" resolves to the same output as
				// "idvout_3:0".
				voNameBreakUp = new string[2];
				voNameBreakUp[0] = parsedName[1];
				voNameBreakUp[1] = "0";
			}
			String voName = voNameBreakUp[0] + ":" + voNameBreakUp[1];
			if (m_VideoOutputs.ContainsKey(voName) == false)
				return;

			videoOutput = m_VideoOutputs[voName];
			if (videoOutput == null)
				return;

			// A decoder type that the output lacks also clears videoOutput, so callers treat the
			// whole name as unresolved. An unknown connection or overlay number instead leaves the
			// output set and the component null.
			if (Enum.IsDefined(typeof(VideoDecoderType), splitInstanceName[1]))
			{
				VideoDecoderType decType = (VideoDecoderType)Enum.Parse(typeof(VideoDecoderType), splitInstanceName[1]);
				videoDecoder = videoOutput.Base.GetVideoDecoder(decType);
				if (videoDecoder == null)
				{
					videoOutput = null;
					return;
				}
			}
			else if (splitInstanceName[1].StartsWith("p2pconnection_"))
			{
				// RemoveEmptyEntries drops empty pieces, so "p2pconnection__2" still yields 2. A
				// missing or non-numeric number throws.
				int p2pNum = Int32.Parse((splitInstanceName[1].Split("_".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))[1]);
				p2pConn = videoOutput.Base.GetP2PConnection(p2pNum);
			}
			else if (splitInstanceName[1].StartsWith("osd_"))
			{
				int osdNum = Int32.Parse((splitInstanceName[1].Split("_".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))[1]);
				osd = videoOutput.Base.GetVideoOutputText(osdNum);
			}
		}

		/// <summary>
		/// Set the ownership for all the properties within the propertyname list
		/// such as /media/videoout/0/vdec/MPEG2 : get a owner of MPEG2 decoder
		/// </summary>
		/// <param name="propertyNames">List of propertyName to be Set</param>
		private void SetPropertyOwner(PropertyNameList propertyNames)
		{
			// Gives each name the most specific component it addresses, in the order decoder,
			// connection, text overlay, output. Names that resolve to nothing get a null owner.
			List<PropertyName>.Enumerator attributeIter = propertyNames.GetEnumerator();

			while (attributeIter.MoveNext())
			{
				IVideoOutput outComponent = null;
				IVideoDecoder decComponent = null;
				IP2PMediaOutputConnection p2pComponent = null;
				IVideoOutputText osdComponent = null;

				GetVideoOutputObjects(attributeIter.Current.AlternateName, out outComponent, out decComponent, out p2pComponent, out osdComponent);
				// set the property owner object (so wr know where this is gonna come from)
				if (decComponent != null)
				{
					attributeIter.Current.Owner = decComponent;
				}
				else if (p2pComponent != null)
				{
					attributeIter.Current.Owner = p2pComponent;
				}
				else if (osdComponent != null)
				{
					attributeIter.Current.Owner = osdComponent;
				}
				else
				{
					attributeIter.Current.Owner = outComponent;
				}
			}
		}

		/// <summary>
		/// Creates one VideoOutput per output the board reports. A stored configuration for that
		/// board and input is reused when one exists; otherwise the output is derived from the "-1"
		/// template with the input index. Returns true without creating anything when the count is
		/// zero, and false on any failure. Outputs registered before a failure stay in the maps.
		/// </summary>
		private bool CreateVideoOutput(BoardInfoBoard BoardId)
		{
			try
			{
				BoardInfoBoardCpuInfo vidoutboard;
				vidoutboard.BoardId = BoardId;
				vidoutboard.CpuId = BoardInfoCpu.Invalid;

				int outputCount = (int)BoardInfoWrapper.GetVideoOutputCount(vidoutboard);

				if (outputCount == 0)
				{
					return true;
				}

				VideoOutputConfiguration defaultVideoOutputConfiguration = Configuration.Retrieve<VideoOutputConfiguration>("-1", "VideoOutput", true);

				if (defaultVideoOutputConfiguration != null)
				{

					VideoOutputBase videoOutputBase;

					if (BoardInfoWrapper.GetBoardType(BoardId) == BoardInfoBoardType.ION_X && BoardInfoWrapper.GetBoardVersion(BoardId) == new IonVersion(1, 0, 0, 0))
					{
						defaultVideoOutputConfiguration["EnableContrastDivider"] = true;
					}

					defaultVideoOutputConfiguration["BoardId"] = (int)vidoutboard.BoardId;
					videoOutputBase = new VideoOutputBase(defaultVideoOutputConfiguration);

					List<VideoOutputConfiguration> configurationList;
					configurationList = Configuration.RetrieveList<VideoOutputConfiguration>("VideoOutput");
					// The highest stored unique id is passed to VideoOutputBase.UpdateMaxUniqueId
					// once, on the first call, before any output is built from the template.
					if (m_UpdatedOutputUniqueId == false)
					{
						VideoOutputBase.UpdateMaxUniqueId(configurationList.Max(y => y.GetUniqueIdInt()));
						m_UpdatedOutputUniqueId = true;
					}
					using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
					{
						try
						{
							for (int i = 0; i < outputCount; i++)
							{
								VideoOutput outputInstance = null;
								// Takes the first configuration with a positive unique id for this
								// board and input. The loop below searches again, also accepting a
								// unique id of 0, and replaces this instance whenever it finds a
								// match.
								VideoOutputConfiguration outputConfiguration = configurationList.Where(cfg => cfg.GetUniqueIdInt() > 0 && Convert.ToInt32(cfg["BoardId"]) == (Int32)BoardId && Convert.ToInt32(cfg["BoardInput"]) == i).FirstOrDefault();

								if (outputConfiguration != null)
								{
									outputInstance = new VideoOutput(new VideoOutputBase(outputConfiguration), m_UnmanagedInst);
								}

								foreach (VideoOutputConfiguration config in configurationList)
								{
									if (Convert.ToInt32(config.UniqueId) < 0)
									{
										continue;
									}

									if (Convert.ToInt32(config["BoardId"]) == (Int32)BoardId && Convert.ToInt32(config["BoardInput"]) == i)
									{
										outputInstance = new VideoOutput(new VideoOutputBase(config), m_UnmanagedInst);
										break;
									}
								}

								// No stored configuration was found, so the output is built from
								// the template for input i.
								if (outputInstance == null)
								{
									outputInstance = new VideoOutput(new VideoOutputBase(i, videoOutputBase), m_UnmanagedInst);
								}
								else if (outputInstance.OutputFormat.CompareTo("720p") == 0)
								{ // 720p is no longer supported as an output format
									// A stored output set to 720p is moved to NTSC on the HDMI
									// connector, with 720p kept as its HD format.
									outputInstance.OutputFormat = "NTSC";
									outputInstance.OutputConnector = "HDMI";
									outputInstance.OutputHdFormat = "720p";
								}

								if (outputInstance != null)
								{
									// Each output is registered under both its string id and its
									// numeric id. When a key repeats, the later registration wins.
									m_VideoOutputs[outputInstance.VideoOutputId] = outputInstance;
									m_VideoOutputsUID[outputInstance.Id] = outputInstance;
								}
							}
							ts.Complete();
						}
						catch
						{
							// Returning inside the scope without Complete aborts the transaction.
							// Outputs already added to the maps remain there.
							return false;
						}
					}
				}
				else
				{
					return false;
				}

				return true;
			}
			catch
			{
				return false;
			}
		}

		private void RemoveVideoOutput(BoardInfoBoard BoardId)
		{
			lock (m_LockObject)
			{
				// The keys are copied first because removing from a Dictionary while enumerating
				// it throws InvalidOperationException.
				int[] keys = new int[m_VideoOutputsUID.Keys.Count];
				m_VideoOutputsUID.Keys.CopyTo(keys, 0);
				foreach (int key in keys)
				{
					IVideoOutput vo = m_VideoOutputsUID[key];
					if (vo.BoardId == (int)BoardId)
					{
						m_VideoOutputsUID.Remove(key);
						m_VideoOutputs.Remove(vo.VideoOutputId);
						// For each output on the board, its decoders, overlays and connections are
						// removed from the active maps and disposed, and then the output itself is
						// disposed.
						foreach (IVideoDecoder dec in vo.VideoDecoderList)
						{
							m_VideoDecoders.Remove(dec.Id);
							IDisposable dispObj = dec as IDisposable;
							if (dispObj != null)
								dispObj.Dispose();
						}
						foreach (IVideoOutputText osd in vo.Base.VideoOutputTextList)
						{
							m_VideoText.Remove(osd.Id);
							IDisposable dispObj = osd as IDisposable;
							if (dispObj != null)
								dispObj.Dispose();
						}
						foreach (IP2PMediaOutputConnection conn in vo.Base.P2PConnectionList)
						{
							m_VideoConnections.Remove(conn.UniqueId);
							IDisposable dispObj = conn as IDisposable;
							if (dispObj != null)
								dispObj.Dispose();
						}
						IDisposable dispVo = vo as IDisposable;
						if (dispVo != null)
							dispVo.Dispose();
					}
				}
				// Parked objects are matched by the board of the output they reference, since they
				// are not in any output's lists.
				List<int> keysList = new List<int>(m_UnusedVideoDecoders.Keys);
				foreach (int key in keysList)
				{
					IVideoDecoder dec = m_UnusedVideoDecoders[key];
					if (dec.Base.ReferencedVideoOutput.BoardId == (int)BoardId)
					{
						m_UnusedVideoDecoders.Remove(key);
						IDisposable dispObj = dec as IDisposable;
						if (dispObj != null)
							dispObj.Dispose();
					}
				}
				keysList.Clear();

				keysList = new List<int>(m_UnusedVideoText.Keys);
				foreach (int key in keysList)
				{
					IVideoOutputText osd = m_UnusedVideoText[key];
					if (osd.ReferencedVideoOutput.BoardId == (int)BoardId)
					{
						m_UnusedVideoText.Remove(key);
						IDisposable dispObj = osd as IDisposable;
						if (dispObj != null)
							dispObj.Dispose();
					}
				}
				keysList.Clear();

				keysList = new List<int>(m_UnusedVideoConnections.Keys);
				foreach (int key in keysList)
				{
					P2PVideoOutputConnection conn = m_UnusedVideoConnections[key];
					if (conn.VideoOutput.BoardId == (int)BoardId)
					{
						m_UnusedVideoConnections.Remove(key);
						IDisposable dispObj = conn;
						if (dispObj != null)
							dispObj.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Re-applies each output's layout on a board that restarted with its objects already
		/// built. decCount is 1 for "1x1" and 4 for "2x2" or "sequence"; any other layout keeps 1.
		/// Decoder slots below decCount and overlays up to decCount move from the unused maps to
		/// the active ones, and the rest move the other way. Each moved decoder takes along the
		/// connections whose DstDecoder names its type.
		/// </summary>
		private bool UpdateDecodersNConnections(BoardInfoBoard BoardId)
		{
			try
			{
				BoardInfoBoardCpuInfo vidoutboard;
				vidoutboard.BoardId = BoardId;
				vidoutboard.CpuId = BoardInfoCpu.Invalid;


				try
				{
					Dictionary<int, IVideoOutput>.Enumerator voIter = m_VideoOutputsUID.GetEnumerator();
					while (voIter.MoveNext())
					{
						IVideoOutput vo = voIter.Current.Value;
						// Add/remove video decoders to match number of slots
						if (vo.BoardId == (int)BoardId)
						{
							int decCount = 1;
							int i = 0;
							int maxCount = 4;
							switch (vo.Layout)
							{
								case "1x1": decCount = 1; break;
								case "2x2":
								case "sequence": decCount = 4; break;
							}

							List<string> decSlotsList = new List<string>();
							for (i = 0; i < decCount; i++)
							{
								// Keys are copied into a new list on each pass because the
								// dictionary changes inside the loop. Example: going from 1x1 to
								// 2x2 gives decCount 4, so parked decoders 1–3 and overlays 2–4
								// return to the output.
								foreach (int key in new List<int>(m_UnusedVideoDecoders.Keys))
								{
									IVideoDecoder dec = m_UnusedVideoDecoders[key];
									if (dec.VideoOutputUniqueId == vo.Id && dec.InternalId == i)
									{
										m_UnusedVideoDecoders.Remove(key);
										m_VideoDecoders.Add(dec.Id, dec);
										m_VideoOutputsUID[dec.VideoOutputUniqueId].Base.AddVideoDecoder(dec);
										decSlotsList.Add(dec.VideoDecoderType.ToString());
									}
								}
							}
							// Overlay instances are numbered from 1, so overlay i + 1 pairs with
							// decoder slot i.
							for (i = 0; i < decCount; i++)
							{
								foreach (int key in new List<int>(m_UnusedVideoText.Keys))
								{
									IVideoOutputText osd = m_UnusedVideoText[key];
									if (osd.VideoOutputUniqueId == vo.Id && osd.Instance == (i + 1))
									{
										m_UnusedVideoText.Remove(key);
										m_VideoText.Add(osd.Id, osd);
										m_VideoOutputsUID[osd.VideoOutputUniqueId].Base.AddVideoOutputText(osd);
									}
								}
							}
							// Connections are matched against the type names of the decoders just
							// reactivated, ignoring letter case.
							foreach (string slotName in decSlotsList)
							{
								foreach (int key in new List<int>(m_UnusedVideoConnections.Keys))
								{
									P2PVideoOutputConnection conn = m_UnusedVideoConnections[key];
									if (conn.VideoOutput.Id == vo.Id
										&& String.Compare(conn.DstDecoder, slotName, true) == 0)
									{
										m_UnusedVideoConnections.Remove(key);
										m_VideoConnections.Add(conn.UniqueId, conn);
										m_VideoOutputsUID[vo.Id].Base.AddP2PConnection(conn);
									}
								}
							}
							decSlotsList.Clear();
							// Example: going from 2x2 to 1x1 gives decCount 1, so decoders 1–3,
							// overlays 2–4 and their connections move to the unused maps and are
							// detached from the output.
							for (i = decCount; i < maxCount; i++)
							{
								foreach (int key in new List<int>(m_VideoDecoders.Keys))
								{
									IVideoDecoder dec = m_VideoDecoders[key];
									if (dec.VideoOutputUniqueId == vo.Id && dec.InternalId == i)
									{
										m_VideoDecoders.Remove(key);
										m_UnusedVideoDecoders.Add(dec.Id, dec);
										m_VideoOutputsUID[dec.VideoOutputUniqueId].Base.RemoveVideoDecoder(dec);
										decSlotsList.Add(dec.VideoDecoderType.ToString());
									}
								}
							}
							for (i = decCount; i < maxCount; i++)
							{
								foreach (int key in new List<int>(m_VideoText.Keys))
								{
									IVideoOutputText osd = m_VideoText[key];
									if (osd.VideoOutputUniqueId == vo.Id && osd.Instance == (i + 1))
									{
										m_VideoText.Remove(key);
										m_UnusedVideoText.Add(osd.Id, osd);
										m_VideoOutputsUID[osd.VideoOutputUniqueId].Base.RemoveVideoOutputText(osd);
									}
								}
							}
							foreach (string slotName in decSlotsList)
							{
								foreach (int key in new List<int>(m_VideoConnections.Keys))
								{
									P2PVideoOutputConnection conn = m_VideoConnections[key];
									if (conn.VideoOutput.Id == vo.Id
										&& String.Compare(conn.DstDecoder, slotName, true) == 0)
									{
										m_VideoConnections.Remove(key);
										m_UnusedVideoConnections.Add(conn.UniqueId, conn);
										m_VideoOutputsUID[vo.Id].Base.RemoveP2PConnection(conn);
									}
								}
							}
						}
					}
				}
				catch (System.Exception ex)
				{
					// Dictionary.Add throws ArgumentException when an id is already in the target
					// map. That failure, like any other, is logged, stops the remaining moves and
					// returns false.
					IonLogger.GetInstance().Log(TraceModule.IONSERVICE, ex);
					return false;
				}


				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Builds four decoder slots for each output on the board, from stored configuration or
		/// from the "-1" template. The slots its layout uses are attached and the rest are parked.
		/// Returns false when no template is stored or anything throws; the transaction is then not
		/// completed.
		/// </summary>
		private bool CreateVideoDecoder(BoardInfoBoard BoardId)
		{
			try
			{
				VideoDecoderConfiguration defaultVideoDecoderConfiguration = Configuration.Retrieve<VideoDecoderConfiguration>("-1", "VideoDecoder", false);
				if (defaultVideoDecoderConfiguration != null)
				{
					VideoDecoderBase videoDecoderBase = new VideoDecoderBase(defaultVideoDecoderConfiguration);
					List<VideoDecoderConfiguration> configurationList;
					configurationList = Configuration.RetrieveList<VideoDecoderConfiguration>("VideoDecoder");
					// As with outputs, the highest stored decoder unique id is handed over once,
					// on the first call.
					if (m_UpdatedDecoderUniqueId == false)
					{
						VideoDecoderBase.UpdateMaxUniqueId(configurationList.Max(x => x.GetUniqueIdInt()));
						m_UpdatedDecoderUniqueId = true;
					}
					using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
					{
						try
						{
							Dictionary<int, IVideoOutput>.Enumerator voIter = m_VideoOutputsUID.GetEnumerator();
							while (voIter.MoveNext())
							{
								IVideoOutput vo = voIter.Current.Value;
								int decCount = 1;
								int decIndex = 0;
								int maxCount = 4;
								switch (vo.Layout)
								{
									case "1x1": decCount = 1; break;
									case "2x2":
									case "sequence": decCount = 4; break;
								}

								if (vo.BoardId == (int)BoardId)
								{
									Array names = Enum.GetValues(typeof(VideoDecoderType));
									for (decIndex = 0; decIndex < maxCount; decIndex++)
									{
										VideoDecoder decInstance = null;
										// A stored configuration matches on the owning output's Id
										// and the slot number.
										var decConfig = configurationList.Where(x => Convert.ToInt32(x["VideoOutputUniqueId"]) == vo.Id
											&& Convert.ToInt32(x["InternalId"]) == decIndex).FirstOrDefault();

										if (decConfig != null)
										{
											decInstance = new VideoDecoder(new VideoDecoderBase(vo, decConfig), m_UnmanagedInst, this);
										}

										if (decInstance == null)
										{
											// The template is reused for each slot, with
											// InternalId and VideoDecoderType overwritten first.
											// The type is the slot-th entry of Enum.GetValues,
											// which lists values sorted by their underlying value
											// as unsigned numbers.
											videoDecoderBase.InternalId = decIndex;
											videoDecoderBase.VideoDecoderType = (VideoDecoderType)names.GetValue(decIndex);
											decInstance = new VideoDecoder(new VideoDecoderBase(vo, videoDecoderBase), m_UnmanagedInst, this);
										}

										if (decInstance != null)
										{
											// With EnableH264Dma on, every decoder built here,
											// active or parked, is switched to H264.
											if (EnableH264Dma)
											{
												decInstance.Decoder = "H264";
											}

											// Example: a 1x1 output attaches slot 0 and parks
											// slots 1–3, while 2x2 and sequence attach all four.
											if (decIndex < decCount)
											{
												m_VideoDecoders.Add(decInstance.Id, decInstance);
												m_VideoOutputsUID[decInstance.VideoOutputUniqueId].Base.AddVideoDecoder(decInstance);
											}
											else
											{
												m_UnusedVideoDecoders.Add(decInstance.Id, decInstance);
											}
										}
									}
								}
							}
							ts.Complete();
						}
						catch (System.Exception ex)
						{
							IonLogger.GetInstance().Log(Ion.Framework.Logging.TraceModule.IONSERVICE, ex);
							return false;
						}
					}
				}
				else
				{
					return false;
				}
				return true;
			}
			catch
			{
				return false;
			}
		}


		/// <summary>
		/// Helper method to convert existing p2p configuration data to new one
		/// </summary>
		/// <param name="OldConfigList"></param>
		/// <param name="ConfigList"></param>
		/// <param name="template"></param>
		private void ConvertP2PConfig(System.Collections.IList OldConfigList, System.Collections.IList ConfigList, P2PMediaOutputConnectionConfiguration template)
		{
			// Carries older point-to-point configurations over to the P2PMediaOutputConnection
			// list. MaxUniqueId becomes the highest numeric UniqueId in the new list, ignoring
			// non-numeric ids, or stays -1 if there is none. New entries are numbered after it: a
			// highest id of 7 gives 8, then 9.
			int MaxUniqueId = -1;
			try
			{
				foreach (P2PMediaOutputConnectionConfiguration newConfig in ConfigList)
				{
					int UniqueId;
					if (Int32.TryParse(newConfig.UniqueId, out UniqueId) == true && UniqueId > MaxUniqueId)
					{
						MaxUniqueId = UniqueId;
					}
				}
				foreach (P2PVideoConnectionConfiguration oldConfig in OldConfigList)
				{
					// The "-1" template and entries whose DstOutput is "none" are skipped. A null
					// DstOutput compares greater than "none" under String.CompareTo, so such an
					// entry is carried over.
					if ((oldConfig.UniqueId != "-1") && ("none".CompareTo(oldConfig["DstOutput"] as string) != 0))
					{
						using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
						{
							bool bFound = false;
							foreach (P2PMediaOutputConnectionConfiguration newConfig in ConfigList)
							{
								// An old entry counts as already converted when a new entry has
								// the same output and decoder and a VideoOutput media type.
								if (((oldConfig["DstOutput"] as string) == (newConfig["DstOutput"] as string))
									&& ((oldConfig["DstDecoder"] as string) == (newConfig["DstDecoder"] as string)))
								{
									if (((newConfig["MediaType"] as string) == Ion.Framework.Point_to_Point.P2PConnectionMediaType.VideoOutput.ToString()))
									{
										m_Logger.Log(TraceModule.P2P, TraceLevel.DEBUG, "Output {0} inst {1} already present in new config", oldConfig["DstOutput"], oldConfig["Instance"]);
										bFound = true;
										break;
									}
								}
							}
							if (!bFound)
							{
								int unique_id = ++MaxUniqueId;
								P2PMediaOutputConnectionConfiguration config = Configuration.CreateNew(unique_id.ToString(), "P2PMediaOutputConnection", typeof(P2PMediaOutputConnectionConfiguration)) as P2PMediaOutputConnectionConfiguration;
								config["Enabled"] = oldConfig["Enabled"];
								config["Instance"] = oldConfig["Instance"];
								config["MediaType"] = Ion.Framework.Point_to_Point.P2PConnectionMediaType.VideoOutput.ToString();
								config["Description"] = oldConfig["Description"];
								config["DstOutput"] = oldConfig["DstOutput"];
								config["DstDecoder"] = oldConfig["DstDecoder"];
								config["DstAddress"] = oldConfig["DstAddress"];
								config["DstPort"] = oldConfig["DstPort"];
								// Fields come from the old entry, except the connection type and
								// the active connection URI, which come from the template passed
								// in.
								config["ConnectionType"] = template["ConnectionType"];
								config["ActiveConnectionURI"] = template["ActiveConnectionURI"];
								m_Logger.Log(TraceModule.MEDIA, TraceLevel.DEBUG, "Converted Output {0} inst {1} {2}", oldConfig["DstOutput"], oldConfig["Instance"], unique_id);
								ConfigList.Add(config);
							}
							ts.Complete();
						}
					}
				}
			}
			catch (Exception e)
			{
				// An error is logged and ends the conversion. Entries completed in earlier
				// transactions stay.
				m_Logger.Log(TraceModule.MEDIA, e);
			}
		}

		/// <summary>
		/// Creates one connection per decoder on the board, whether active or parked, so
		/// UpdateDecodersNConnections can later move it with its decoder. A stored configuration is
		/// used when its media type is VideoOutput and its DstOutput and DstDecoder name this
		/// output and decoder type. Otherwise a connection is built from the "-1" template with a
		/// new connection id. Returns false when either lookup gives null or anything throws.
		/// </summary>
		private bool CreateP2PVideoConnection(BoardInfoBoard BoardId)
		{
			bool
				bReturn = true;

			try
			{
				P2PMediaOutputConnectionConfiguration
					defaultP2PConnectionConfiguration = Configuration.Retrieve<P2PMediaOutputConnectionConfiguration>("-1", "P2PMediaOutputConnection", false);
				List<P2PMediaOutputConnectionConfiguration> configurationList;
				configurationList = Configuration.RetrieveList<P2PMediaOutputConnectionConfiguration>("P2PMediaOutputConnection");

				if ((defaultP2PConnectionConfiguration != null) && (configurationList != null))
				{
					using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
					{
						List<IVideoDecoder> connDecList = new List<IVideoDecoder>(m_VideoDecoders.Values);
						connDecList.AddRange(m_UnusedVideoDecoders.Values);
						foreach (IVideoDecoder connectionDefault in connDecList)
						{
							IVideoOutput vo = connectionDefault.Base.ReferencedVideoOutput;
							if (vo.BoardId == (int)BoardId)
							{
								P2PVideoOutputConnection p2pConnection = null;

								P2PMediaOutputConnectionConfiguration config = configurationList.Where(x =>
								{
									// DstDecoder and MediaType are parsed case-insensitively for
									// each stored entry tested. An entry that fails to parse
									// throws, which aborts the whole creation and returns false.
									VideoDecoderType dstDecoder = (VideoDecoderType)Enum.Parse(typeof(VideoDecoderType), x["DstDecoder"] as string, true);
									return (((Ion.Framework.Point_to_Point.P2PConnectionMediaType)Enum.Parse(typeof(Ion.Framework.Point_to_Point.P2PConnectionMediaType), x["MediaType"] as string, true)) == Ion.Framework.Point_to_Point.P2PConnectionMediaType.VideoOutput)
										&& (x["DstOutput"] as string == vo.VideoOutputId)
										&& (dstDecoder == connectionDefault.VideoDecoderType);
								}).FirstOrDefault();

								if (config != null)
								{
									p2pConnection = new P2PVideoOutputConnection(vo, config);
								}
								if (p2pConnection == null)
								{
									// The template-based connection takes the decoder's type name
									// as its destination and InternalId + 1 as its instance, so
									// slot 0 becomes instance 1.
									int sessionId = Ion.Services.Media.Point_to_Point.P2PMediaOutputConnection.GetNextConnectionId();
									p2pConnection = new P2PVideoOutputConnection(vo, defaultP2PConnectionConfiguration, sessionId, connectionDefault.VideoDecoderType.ToString(), connectionDefault.InternalId + 1);
								}

                                p2pConnection.StreamMediaType = MediaBufferMediaType.VIDEO;
								// The stream id is derived from board, input and slot. The
								// liveness and stall handlers find connections by this value.
								p2pConnection.StreamId = StreamIdGenerator.GetVideoOutputStreamId((BoardInfoBoard)p2pConnection.VideoOutput.BoardId, (UInt32)p2pConnection.VideoOutput.BoardInput, (UInt32)connectionDefault.InternalId);

								// This comparison is case-sensitive, so a codec of "h264" offers
								// JPEG here, whereas SetupVideo ignores case when it builds the
								// native codec mask.
								if (String.Compare("H264", connectionDefault.Codec) == 0)
								{
									p2pConnection.SetSupportedCodecList(new List<Ion.Framework.Point_to_Point.P2PActiveClientSupportedCodec> { Ion.Framework.Point_to_Point.P2PActiveClientSupportedCodec.H264 });
								}
								else
								{
									p2pConnection.SetSupportedCodecList(new List<Ion.Framework.Point_to_Point.P2PActiveClientSupportedCodec> { Ion.Framework.Point_to_Point.P2PActiveClientSupportedCodec.JPEG });
								}

								// A connection is active only if its decoder is; otherwise it is
								// parked with it.
								if (m_VideoDecoders.ContainsKey(connectionDefault.Id))
								{
									m_VideoConnections.Add(p2pConnection.UniqueId, p2pConnection);
									m_VideoOutputsUID[vo.Id].Base.AddP2PConnection(p2pConnection);
								}
								else
								{
									m_UnusedVideoConnections.Add(p2pConnection.UniqueId, p2pConnection);
								}
							}
						}
						ts.Complete();
					}
				}
				else
				{
					bReturn = false;
				}
			}
			catch
			{
				bReturn = false;
			}
			return bReturn;
		}

		/// <summary>
		/// Creates overlays 1–4 for each output on the board that has none yet. Each comes from a
		/// stored configuration matched by output Id and instance, or else from a new configuration
		/// based on the "-1" template. Instances up to the layout's decoder count are attached and
		/// the rest are parked.
		/// </summary>
		private bool CreateVideoOutputText(BoardInfoBoard boardId)
		{
			bool bReturn = true;

			try
			{
				List<VideoOutputTextConfiguration> configurationList;
				configurationList = Configuration.RetrieveList<VideoOutputTextConfiguration>("VideoOutputText");

				if (configurationList != null)
				{
					// New configuration ids continue from the highest stored id: with a highest id
					// of 12, the first overlay created gets 13 and the next gets 14.
					int MaxConfigId = configurationList.Max(x => x.GetUniqueIdInt());
					using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
					{
						foreach (IVideoOutput outputDefault in m_VideoOutputs.Values)
						{
							IVideoOutput vo = outputDefault;
							int decCount = 1;
							int i = 0;
							int maxCount = 4;
							switch (vo.Layout)
							{
								case "1x1": decCount = 1; break;
								case "2x2":
								case "sequence": decCount = 4; break;
							}

							// An output that already has overlays is skipped, so a repeated call
							// for the same board adds none to it.
							if ((vo.BoardId == (int)boardId) && (vo.Base.VideoOutputTextList.Count <= 0))
							{
								for (i = 1; i <= maxCount; i++)
								{
									VideoOutputText osdInstance = null;
									VideoOutputTextConfiguration osdConfig = configurationList.Where(x => Convert.ToInt32(x["VideoOutputUniqueId"]) == vo.Id
										&& Convert.ToInt32(x["Instance"]) == i).FirstOrDefault();

									if (osdConfig != null)
									{
										osdInstance = new VideoOutputText(osdConfig);
									}
									if (osdInstance == null)
									{
										MaxConfigId++;
										VideoOutputTextConfiguration newConfig = Configuration.CreateNewFromTemplate(MaxConfigId.ToString(), "-1", "VideoOutputText", typeof(VideoOutputTextConfiguration)) as VideoOutputTextConfiguration;
										newConfig["BoardId"] = boardId;
										newConfig["VideoOutputUniqueId"] = vo.Id;
										newConfig["Instance"] = i;
										osdInstance = new VideoOutputText(newConfig);
									}
									if (osdInstance != null)
									{
										if (i <= decCount)
										{
											m_VideoText.Add(osdInstance.Id, osdInstance);
											vo.Base.AddVideoOutputText(osdInstance);
										}
										else
										{
											m_UnusedVideoText.Add(osdInstance.Id, osdInstance);
										}
									}
								}
							}
						}
						ts.Complete();
					}
				}
				else
				{
					bReturn = false;
				}
			}
			catch (System.Exception ex)
			{
				IonLogger.GetInstance().Log(Framework.Logging.TraceModule.MEDIA, ex);
				// Errors are logged and reported as false. Overlays added before the failure stay
				// in the maps.
				bReturn = false;
			}
			return bReturn;
		}

		#endregion Private Methods

		/// <summary>
		/// Returns a list of event subscribers
		/// </summary>
		public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
		{
			// Auto generated code from fw_eventbinding.vbs begins
			return new List<EventSubscriberAttribute>()
			{
				new EventSubscriberAttribute("System/BoardStarted", OnCpuStart),
				new EventSubscriberAttribute("System/BoardStopped", OnCpuStop),
				new EventSubscriberAttribute("RTSP/StreamLiveness", OnRtspStreamLiveness),
				new EventSubscriberAttribute("System/IpChange", OnIpChanged),
				new EventSubscriberAttribute("VideoOutput/DecoderStalled", OnDecoderStall),
				new EventSubscriberAttribute("VideoOutput/ActiveConnStateChanged", OnActiveConnectionStateChange),
			}.GetEnumerator();
			// Auto generated code from fw_eventbinding.vbs ends
		}

	}
}
