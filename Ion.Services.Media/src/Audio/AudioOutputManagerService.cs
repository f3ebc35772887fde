/*
 * Keeps the audio outputs found on each board, the one decoder per output and the one point to
 * point connection per output, and exposes their properties, sessions and configuration through
 * the service framework. A "System/BoardStarted" event runs SetupAudio, which builds outputs, then
 * decoders, then connections, because each later step looks up the outputs already stored in
 * m_AudioOutputsUID. It then creates and starts the native outputs and pushes a connection update.
 * Start and Stop resolve an identifier or session id to a connection and push updates through
 * UpdateP2PConnections. Property requests are routed by GetAudioOutputDecoder, which parses an
 * alternate name into an output and, optionally, its decoder or its connection.
 */
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using System.Xml;

using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Transactions;
using System.Reflection;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Helpers;
using Ion.Framework.Interfaces;

using Ion.Services.Core;
using Ion.Services.Media.Data;
using Ion.Services.Media.Point_to_Point;

namespace Ion.Services.Media.Audio
{
    /// <summary>
    /// This class manages the audio outputs, their decoders and their point to point connections
    /// </summary>
    [DisplayName("ION AudioOutput Manager Service")]
	[Description("AudioOutput Manager Service")]
	[ServiceIdentifier("AudioOutputManagerService")]
	[ServiceCategory("BF7CD907-9537-480c-A441-84572E816C25")]
	[ServiceVersion("1.0")]
	[HealthCheck("AudioOutputManagerService", "Audio Output Manager", "internalservice", "Internal Services", HealthCheckState.healthy)]
    [EventPublisher("AudioOutput/MediaChange")]
    public class AudioOutputManagerService : BaseService, IAudioOutputManager, IEventSubscribers
	{
		/// <summary>
        /// This contains the audio outputs that has been added to this service, it uses the unique id as key
        /// </summary>
        private Dictionary<int, AudioOutput> m_AudioOutputsUID = new Dictionary<int, AudioOutput>();

		/// <summary>
		/// This contains the audio output that has been created, it uses string as key
		/// </summary>
		private Dictionary<string, AudioOutput> m_AudioOutputs = new Dictionary<string, AudioOutput>();

		/// <summary>
		/// This contains the audio decoders that has been created, it uses the id as key
		/// </summary>
		private Dictionary<int, AudioDecoder> m_AudioDecoders = new Dictionary<int, AudioDecoder>();

		/// <summary>
        /// This contains the point to point audio outputs connections that has been created, it uses the unique id as key
        /// </summary>
        private Dictionary<int, P2PAudioOutputConnection> m_P2PAudioConnections = new Dictionary<int, P2PAudioOutputConnection>();

        /// <summary>
        /// This is the unmanaged instance for the aoutput library
        /// </summary>
        private IntPtr m_UnmanagedInst = IntPtr.Zero;

        /// <summary>
        /// Set once the highest stored output unique id has been handed to
        /// AudioOutput.UpdateMaxUniqueId, so later boards do not rescan the stored list.
        /// </summary>
        private bool m_UpdatedOutputUniqueId = false;
        /// <summary>
        /// Same one-time flag for the decoder unique id counter in CreateAudioDecoder.
        /// </summary>
        private bool m_UpdatedDecoderUniqueId = false;

        /// <summary>
        /// Guards the collections during board setup, removal, the output list snapshot and the
        /// input and silent mode handlers; Shutdown, Stop and InternalStart lock the base class
        /// m_LockService instead.
        /// </summary>
        private object m_LockObject = new object();

        /// <summary>
        /// Constructor
        /// </summary>
        public AudioOutputManagerService()
            : base("audiooutputmanager", true)
        {
            // The component name "audiooutputmanager" passed to base is the same text
            // GetInstanceNames compares against; "Count" is registered here as a property of the
            // service itself.
            this.AddPropertyRegInfo("Count");
        }

		/// <summary>
		/// Initializes database
		/// </summary>
		/// <returns></returns>
		public override bool InitializeDatabase()
		{
			// On any failure the health state turns critical with a database creation code, and
			// false tells the caller the database is not usable.
			try
			{
				// The three configuration resources are paired by position with the three names in
				// the second array, so both arrays must keep the same order and length.
				CreateDatabase(new string[] { "AudioOutputConfiguration.xml", "AudioDecoderConfiguration.xml", "P2PMediaOutputConnectionConfiguration.xml" },
                    new string[] { "AudioOutputConfiguration", "AudioDecoderConfiguration", "P2PMediaOutputConnectionConfiguration" }, Media.Resource.ResourceManager);

                // All four collections are emptied after the database is created, so no instance
                // built before this call stays in memory.
                m_AudioOutputs.Clear();
                m_AudioOutputsUID.Clear();
                m_AudioDecoders.Clear();
                m_P2PAudioConnections.Clear();
			}
			catch
			{
				// The exception itself is neither logged nor rethrown; the health check entry is
				// the only trace left.
				HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.database_creation_failure);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Initializes the object
		/// </summary>
		public override bool Initialize()
		{
			// Every failure path below sets critical health with an initialization code; success
			// at the end resets the state to healthy.
			try
			{
				// The base initialization must succeed before the native library is touched.
				if (!base.Initialize())
				{
					HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                    HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                    return false;
				}


				// In emulator mode no native manager is created, so m_UnmanagedInst stays
				// IntPtr.Zero and every later native call is guarded by the same emulator check.
				if (!ConfigurationSettings.GetInstance().IsEmulator)
				{
					// A zero handle means the native manager could not be created and is treated
					// as an initialization failure.
					this.m_UnmanagedInst = OutputLibWrap.AudioOutputManagerCreate();
					if (this.m_UnmanagedInst == IntPtr.Zero)
					{
						HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                        HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                        return false;
					} 
				}
            }
            catch(Exception ex)
			{
				HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);

                m_Logger.Log(TraceModule.MEDIA, "Initialization error", ex);
				return false;
			}

			// Reached only when the base succeeded and, outside the emulator, a native handle
			// exists.
			HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
			return true;
		}

		/// <summary>
		/// Determines if the ALTETIX supports this service.
		/// </summary>
		/// <returns></returns>
		public override bool IsServiceEnabled()
		{
            // The service is enabled when either of the two product features is supported.
            IProductManager productManager = ProductManager.GetInstance();
			return (productManager.IsFeatureSupported("audio.decoder") == true || productManager.IsFeatureSupported("ip.camera.audio.output") == true);
		}

		/// <summary>
		/// Shuts the object down
		/// </summary>
		public override void Shutdown()
		{
			// Outputs, decoders and connections are torn down inside the service lock, before the
			// native manager is deleted below.
			lock (m_LockService)
			{
				// destroy all Audio streams
                RemoveAudio(Ion.Framework.BoardInfoBoard.MOTHERBOARD);
                // This update runs after RemoveAudio has already dropped the connections of
                // outputs on that board, so it only reaches connections still stored for it.
                UpdateP2PConnections(Ion.Framework.BoardInfoBoard.MOTHERBOARD, P2PUpdateReason.Shutdown);

				m_P2PAudioConnections.Clear();
                m_AudioOutputsUID.Clear();
                m_AudioOutputs.Clear();
				m_AudioDecoders.Clear();
			}

			// The native manager is deleted only if Initialize created it, and the handle is reset
			// so a second Shutdown does not delete it again.
			if (this.m_UnmanagedInst != IntPtr.Zero)
			{
				OutputLibWrap.AudioOutputManagerDelete(m_UnmanagedInst);
				m_UnmanagedInst = IntPtr.Zero;
			}

			// The base shutdown runs last, after everything this class owns is gone.
			base.Shutdown();
		}

        /// <summary>
        /// Returns a list of PropertyDescription using the request PropertyNameList propertyNames
        /// </summary>
        /// <param name="propertyNames"></param>		
        public override List<PropertyDescription> GetProperties(PropertyNameList propertyNames, bool includePropertyAttribute)
        {
            // Builds one description for each requested name, in request order, even when a name
            // cannot be resolved.
            List<PropertyDescription> properties = new List<PropertyDescription>(propertyNames.Count);
            List<PropertyName>.Enumerator pNames = propertyNames.GetEnumerator();

            // Lookup order for each name: the framework data map, then this service's outputs,
            // decoders and connections, then public properties of the service class, then an
            // unknown placeholder.
            IServiceManager serviceManager = ServiceManager.GetInstance();

            while (pNames.MoveNext())
            {
                PropertyName pName = pNames.Current;
                PropertyDescription pdesc = null;

                try
                {
                    //Try to get it from DataMap
                    PropertyDescription pd = serviceManager.GetPropertyDescription(pName.AlternateName);

                    // A data map hit is added and the loop moves on, so none of the local lookups
                    // below run for that name.
                    if (pd != null)
                    {
                        //Found it on DataMap
                        properties.Add(pd);
                        continue;
                    }

                    PropertyInfo pInfo;
                    object instance;

                    // GetPropertyInfo resolves the alternate name to a decoder, a connection or an
                    // output and returns that object through instance; it returns null when no
                    // output matches.
                    pInfo = this.GetPropertyInfo(pName.Name, pName.AlternateName, out (instance));
                    if (pInfo == null)
                    {
                        // it's not a AudioOutputs, try to get it as a Service
                        pInfo = this.GetType().GetProperty(pName.Name);
                        // Only public properties declared on this service, such as Count, are
                        // reachable by this reflection fallback.
                        if (pInfo == null)
                        {
                            // we can't do anything about it
                            pdesc = this.GenerateUnknownPropertyDesc(pName.Name, pName.AlternateName);
                        }
                        else
                        {
                            // The description is built against the service itself, not against an
                            // output.
                            pdesc = new PropertyDescription(pInfo, pName, this, includePropertyAttribute);
                        }
                    }
                    else
                    {
                        // it's one of our I/O ports, see if it can be retrieved on the DataObject
                        pdesc = new PropertyDescription(pInfo, pName, instance, includePropertyAttribute);
                    }
                }
                catch (NotSupportedException)
                {
                    // The property is not supported
                    if (pdesc == null)
                    {
                        // A bare description is created when the failure happened before one
                        // existed, so the caller still gets an entry for this name.
                        pdesc = new PropertyDescription(pName, null);
                    }
                    pdesc.Status = AttributeStatus.notsupported;
                }
                catch
                {
                    // something occured , setting as a failure
                    if (pdesc == null)
                    {
                        pdesc = new PropertyDescription(pName, null);
                    }
                    // Any other exception marks the entry invalid instead of failing the whole
                    // request.
                    pdesc.Status = AttributeStatus.invalid;
                }

                // Every name ends up in the result exactly once, whichever branch handled it.
                properties.Add(pdesc);
            }

            return properties;
        }

        /// <summary>
        /// Instance whose properties were changed, with the changed property names
        /// </summary>
        internal class AudioOutputDecoderInfo
        {
            public object Instance = null;
            public PropertyNameList PNList = new PropertyNameList();
        }
        /// <summary>
        /// Sets properties
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            try
            {
                // The request list is updated in place; its statuses and values are what the
                // caller gets back.
                IEnumerator<PropertyDescription> props = properties.GetEnumerator();
                object instance = null;

                // Groups the changed property names by target object, keyed by the object's
                // ToString text, so each object receives a single SetConfigToDestination call
                // carrying all its changes.
                Dictionary<string, AudioOutputDecoderInfo> ao = new Dictionary<string, AudioOutputDecoderInfo>();
                // Collects one entry per changed value for the persistence event fired at the end.
                List<ConfigurationChangedInfo> persistChange = new List<ConfigurationChangedInfo>();

                IServiceManager serviceManager = ServiceManager.GetInstance();

                // analyze all properties..
                while (props.MoveNext())
                {
                    PropertyInfo pInfo = null;

                    PropertyDescription propDesc = props.Current;

                    // first find from datamap then by looking into our class instances
                    PropertyDescription pd = serviceManager.GetPropertyDescription(props.Current.AlternateName);
                    // A data map entry supplies both the property and the object it belongs to;
                    // when it carries no PropertyInfo, the local lookup below is used.
                    if (pd != null)
                    {
                        pInfo = pd.PropertyInfo;
                        instance = pd.Instance;
                    }
                    if (pInfo == null)
                    {
                        // Assigned before the call, but GetPropertyInfo overwrites instance
                        // through its out parameter.
                        instance = this;
                        pInfo = this.GetPropertyInfo(props.Current.Name, props.Current.AlternateName, out (instance));
                    }
                    // A name that neither lookup resolves is reported not supported and skipped.
                    if (pInfo == null)
                    {
                        propDesc.Status = AttributeStatus.notsupported;
                        continue;
                    }
                    // Only entries arriving with status inprogress or ok are applied; any other
                    // incoming status is left as it is.
                    if (propDesc.Status != AttributeStatus.inprogress && propDesc.Status != AttributeStatus.ok)
                    {
                        continue;
                    }
                    if (pInfo.CanWrite)
                    {
                        try
                        {
                            Object val = null;
                            // Enum properties are parsed from the text of the value, so for an
                            // enum type the incoming value has to be a string; other types go
                            // through Convert.ChangeType.
                            if (pInfo.PropertyType.IsEnum)
                            {
                                val = Enum.Parse(pInfo.PropertyType, (string)propDesc.Value);
                            }
                            else
                            {
                                val = Convert.ChangeType(propDesc.Value, pInfo.PropertyType);
                            }
                            // A value equal to the current one is not written and is reported as
                            // nochange, so it triggers neither a destination push nor a
                            // persistence entry.
                            if (!Object.Equals(pInfo.GetValue(instance, null), val))
                            {
                                pInfo.SetValue(instance, val, null);
                                propDesc.Status = AttributeStatus.ok;

                                // The first change on an object creates its group; later changes
                                // on the same object add their names to that group.
                                if (!ao.ContainsKey(instance.ToString()))
                                {
                                    AudioOutputDecoderInfo aoInfo = new AudioOutputDecoderInfo();
                                    aoInfo.Instance = instance;
                                    aoInfo.PNList.AddPropertyName(propDesc.Name);
                                    ao.Add(instance.ToString(), aoInfo);
                                }
                                else
                                {
                                    ao[instance.ToString()].PNList.AddPropertyName(propDesc.Name);
                                }

                                // Records the object, the property and its attribute name so the
                                // persistence listener can store exactly this value.
                                ConfigurationChangedInfo ci = new ConfigurationChangedInfo()
                                {
                                    Instance = instance,
                                    PropInfo = pInfo,
                                    AttributeName = props.Current.AlternateName,
                                    PropertyName = pInfo.Name
                                };
                                persistChange.Add(ci);
                            }
                            else
                            {
                                propDesc.Status = AttributeStatus.nochange;
                            }
                        }
                        catch (NotSupportedException)
                        {
                            propDesc.Status = AttributeStatus.notsupported;
                        }
                        catch
                        {
                            // On a failed conversion or write the entry is marked invalid and its
                            // value is replaced by the property's current value, so the caller
                            // sees what is really in effect.
                            propDesc.Status = AttributeStatus.invalid;
                            propDesc.Value = pInfo.GetValue(instance, null)?.ToString();
                        }
                    }
                    else
                    {
                        // it's read only
                        propDesc.Status = AttributeStatus.invalid;
                    }
                    // Each resolved entry is stamped with the full name of the type that declares
                    // the property.
                    propDesc.Namespace = pInfo.ReflectedType.FullName;
                }

                //set settings to Output / Decoders only
                var list = ao.GetEnumerator();
                // Set when a changed object is neither an IAudioOutput nor an IAudioDecoder, such
                // as a point to point connection.
                var bP2P = false;
                while (list.MoveNext())
                {
                    // Interfaces are matched by simple name; outputs and decoders push only the
                    // changed names to their destination.
                    if (list.Current.Value.Instance.GetType().GetInterface("IAudioOutput") != null)
                        ((IAudioOutput)list.Current.Value.Instance).SetConfigToDestination(list.Current.Value.PNList);
                    else if (list.Current.Value.Instance.GetType().GetInterface("IAudioDecoder") != null)
                        ((IAudioDecoder)list.Current.Value.Instance).SetConfigToDestination(list.Current.Value.PNList);
                    else
                        bP2P = true;
                }

                if (bP2P)
                {
                    Console.WriteLine("UpdateP2PConnections");
                    // Any other changed object leads to one connection update for the mother board
                    // only, however many such objects changed.
                    UpdateP2PConnections(BoardInfoBoard.MOTHERBOARD, P2PUpdateReason.DstUpdated);
                }

                // Now trigger a "persistance " update
                if (persistChange.Count > 0)
                {
                    // The event source is the service's ToString text and the payload is the whole
                    // list of changed values.
                    EventManagerArgs eArgs = new EventManagerArgs(this.ToString());
                    eArgs["ChangedList"] = persistChange;

                    EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", eArgs);
                }

            }
            catch (Exception ex)
            {
                // The error is logged and rethrown, so changes already applied before the failure
                // stay applied.
                IonLogger.GetInstance().Log(TraceModule.MEDIA, ex);
                throw;
            }

            return properties;
        }

        /// <summary>
        /// Reloads the properties descriptions from the managed and unmanged object
        /// </summary>
        public override List<PropertyDescription> ReloadProperties(PropertyNameList propertyNames)
        {
            List<PropertyDescription> properties = new List<PropertyDescription>(propertyNames.Count);

            // Each requested name is first tagged with the object its alternate name resolves to,
            // before each object's sub-list is taken below.
            this.SetPropertyOwner(propertyNames);

            // Outputs, decoders and connections are refreshed in that order, and their results are
            // appended to one list in the same order.
            var auEnum = m_AudioOutputsUID.GetEnumerator();
            while (auEnum.MoveNext())
            {
                PropertyNameList pList = propertyNames.GetSubPropertyNameList(auEnum.Current.Value);
                List<PropertyDescription> props = auEnum.Current.Value.Refresh(pList);
                properties.AddRange(props);
            }

            var adEnum = m_AudioDecoders.GetEnumerator();
            while (adEnum.MoveNext())
            {
                PropertyNameList pList = propertyNames.GetSubPropertyNameList(adEnum.Current.Value);
                List<PropertyDescription> props = adEnum.Current.Value.Refresh(pList);
                properties.AddRange(props);
            }

            var p2pEnum = m_P2PAudioConnections.GetEnumerator();
            while (p2pEnum.MoveNext())
            {
                PropertyNameList pList = propertyNames.GetSubPropertyNameList(p2pEnum.Current.Value);
                List<PropertyDescription> props = p2pEnum.Current.Value.Refresh(pList);
                properties.AddRange(props);
            }
            return properties;
        }

		/// <summary>
		/// Persists all properties
		/// </summary>
		public override List<PropertyDescription> SaveProperties(PropertyNameList propertyNames)
		{
			List<PropertyDescription> propNames = null;

			// A null name list means "persist everything"; in that case no result list is built
			// and the method returns null.
			if (propertyNames != null)
			{
                propNames = new List<PropertyDescription>(propertyNames.Count);
				this.SetPropertyOwner(propertyNames);
			}
			
			// All objects are persisted in one ambient transaction; if any Persist call throws,
			// Complete is skipped and disposing the scope rolls the whole save back.
			using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required))
			{
				try
				{					
					// Outputs first, then decoders, then connections, the same order as
					// ReloadProperties.
					var auEnum = m_AudioOutputsUID.GetEnumerator();
					while (auEnum.MoveNext())
					{
						if (propertyNames != null)
                        {
                            PropertyNameList pList = propertyNames.GetSubPropertyNameList(auEnum.Current.Value);
							List<PropertyDescription> props = auEnum.Current.Value.Persist(pList);
							propNames.AddRange(props);
						}
						else
						{
							auEnum.Current.Value.Persist(null);
						}
					}

					var adEnum = m_AudioDecoders.GetEnumerator();
					while (adEnum.MoveNext())
					{
						if (propertyNames != null)
                        {
                            PropertyNameList pList = propertyNames.GetSubPropertyNameList(adEnum.Current.Value);
							List<PropertyDescription> props = adEnum.Current.Value.Persist(pList);
							propNames.AddRange(props);
						}
						else
						{
							adEnum.Current.Value.Persist(null);
						}
					}

                    var p2pEnum = m_P2PAudioConnections.GetEnumerator();
                    while (p2pEnum.MoveNext())
                    {
                        if (propertyNames != null)
                        {
                            PropertyNameList pList = propertyNames.GetSubPropertyNameList(p2pEnum.Current.Value);
                            List<PropertyDescription> props = p2pEnum.Current.Value.Persist(pList);
                            propNames.AddRange(props);
                        }
                        else
                        {
                            p2pEnum.Current.Value.Persist(null);
                        }
                    }

					// Reached only when every Persist call returned without an exception.
					transaction.Complete();
				}
				catch
				{
					throw;
				}
			}
			return propNames;
		}

        /// <summary>
        /// No checks are performed; validation always succeeds.
        /// </summary>
        public override bool Validate()
        {
            return true;
        }

        /// <summary>
		/// Gets instance names associated to the specified componentname
		/// </summary>
		/// <param name="componentName">Component name; the name of this service gives no instances</param>
		/// <returns></returns>
		public override string[] GetInstanceNames(string componentName)
		{
			var adEnum = m_AudioOutputs.GetEnumerator();
			string[] forderList = null;
			int i = 0;

			// The comparison ignores case; asking for this service's own name returns null, any
			// other name returns the ToString text of every stored output.
			if (string.Compare(componentName, "audiooutputmanager", true) != 0)
			{
				forderList = new string[m_AudioOutputs.Count];
				while (adEnum.MoveNext())
				{
					forderList[i] = adEnum.Current.Value.ToString();
					i++;
				}
			}
			return forderList;
		}        

		/// <summary>
		/// Exports the configuration
		/// </summary>
		public override void ExportConfiguration(StreamWriter writer, bool memory)
		{
			// The service configuration is exported first, when one exists.
			m_Configuration?.Export(writer, memory);

			var adEnum = m_AudioOutputs.GetEnumerator();
			while (adEnum.MoveNext())
			{
				adEnum.Current.Value.Export(writer, memory);

				// When memory is false only the first entry of each collection, in dictionary
				// order, is written.
				if (!memory)
					break;
			}

            var adEnum2 = m_AudioDecoders.GetEnumerator();
            while (adEnum2.MoveNext())
            {
                adEnum2.Current.Value.Export(writer, memory);

                if (!memory)
                    break;
            }

            var p2pEnum = m_P2PAudioConnections.GetEnumerator();
            while (p2pEnum.MoveNext())
            {
                p2pEnum.Current.Value.Export(writer, memory);

                if (!memory)
                    break;
            }
		}

        /// <summary>
        /// Uses the dictionary indexer, so an id that is not stored throws KeyNotFoundException
        /// instead of returning null.
        /// </summary>
        public IAudioOutput GetAudioOutput(int id)
        {
            return m_AudioOutputsUID[id];
        }

		#region Properties
		/// <summary>
		/// Gets the number of instances
		/// </summary>
		[Property(ComponentAttributeName = "#.count", 
				IsPublic = false, 
				ReadAccess = IonRole.Administrator,
				HttpServiceName = "media",
				ServiceName = "AudioOutputManagerService", 
				IsExportable = false
				)]
		public int Count
		{
			get
			{
                // Counts decoders, not outputs, on the board of the calling listener; with two
                // outputs of one decoder each on that board the result is 2.
                int count = 0;

                // Defaults to board 0 when the call context carries no listener binding under
                // "tid".
                int nodeId = 0;
                if (AltetixCallContext.GetInstance()["tid"] != null)
                    nodeId = ((IListenerBindingInfo)AltetixCallContext.GetInstance()["tid"]).BoardId;

                foreach (IAudioOutput o in m_AudioOutputsUID.Values)
                { 
                    if (o.BoardId == nodeId)
                        count += o.AudioDecoderList.Count;
                }

                return count;
			}
		}

		/// <summary>
		/// Returns a copy taken under m_LockObject, so callers can enumerate it while boards are
		/// added or removed.
		/// </summary>
		public IEnumerable<Framework.IDataObject> AudioOutputList
		{
            get
            {
                List<AudioOutput> outputs = new List<AudioOutput>();
                lock (m_LockObject)
                {
                    var i = m_AudioOutputsUID.GetEnumerator();
                    while (i.MoveNext())
                    {
                        outputs.Add(i.Current.Value);
                    }
                }
                return outputs;
            }
		}
		#endregion

		#region Methods
        /// <summary>
        /// Starts a session on the audio output with its current codec.
        /// </summary>
        /// <param name="identifier">Identifier of the audio output</param>
        /// <param name="ip">Client IP address</param>
        /// <param name="port">Client UDP port</param>
        /// <returns>Session ID</returns>
        public int Start(string identifier, string ip, Int32 port)
        {
            // The identifier must name the decoder part of an output, for example
            // "audiooutput_1.codec"; otherwise no decoder resolves and the call throws
            // InvalidDataException.
            try
            {
                IAudioOutput audioOutput;
                IAudioDecoder audioDecoder;
                IP2PMediaOutputConnection p2pConn;

                GetAudioOutputDecoder(identifier, out audioOutput, out audioDecoder, out p2pConn);

                if (audioOutput == null || audioDecoder == null)
                    throw new InvalidDataException();

                // Starts with the codec the output already has, so InternalStart does not change
                // it.
                return InternalStart(audioOutput, ip, port, audioOutput.Codec);
            }
            catch (Exception Ex)
            {
                IonLogger.GetInstance().Log(TraceModule.MEDIA, Ex);
                throw;
            }
        }

        /// <summary>
        /// Starts a session on the audio output with the specified client.
        /// Session can be stopped using the stop() of this class.
        /// </summary>
        /// <param name="identifier">Identifier of the audio output</param>
        /// <param name="codec">Codec name to be used by the audio output.</param>
        /// <param name="ip">Client IP address of the station at the other end of the session.</param>
        /// <param name="port">Client UDP port of the station at the other end of the session.</param>
        public int Start(string identifier, string ip, Int32 port, string codec)
        {
            // Same resolution as the other overload; here the requested codec is applied to the
            // output before the connection is enabled.
            try
            {
                IAudioOutput audioOutput;
                IAudioDecoder audioDecoder;
                IP2PMediaOutputConnection p2pConn;
                GetAudioOutputDecoder(identifier, out audioOutput, out audioDecoder, out p2pConn);

                if (audioOutput == null || audioDecoder == null)
                    throw new InvalidDataException();

                // Errors are logged and rethrown to the caller in both overloads.
                return InternalStart(audioOutput, ip, port, codec);
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.MEDIA, ex);
                throw;
            }
        }

		/// <summary>
		/// Stop a session started with Start(..) method of this class.
		/// </summary>
		/// <param name="sessionId">Session ID of the session</param>
		public bool Stop(int sessionId)
		{
			// Stays false when no connection has this session id or when the update throws;
			// exceptions are logged and not rethrown.
			bool retVal = false;
			try
			{
				lock (m_LockService)
				{
					// Only the first connection with a matching session id is stopped.
					foreach (P2PAudioOutputConnection p2PAudioConnection in m_P2PAudioConnections.Values)
					{
						if (p2PAudioConnection.SessionId == sessionId)
						{
							retVal = true;

							p2PAudioConnection.Enabled = false;
							// A fresh session id is generated so the id just stopped no longer
							// matches this connection.
							p2PAudioConnection.GenerateNewSessionId();

							// Pushes the disabled state for the board that owns the connection's
							// output.
							UpdateP2PConnections((BoardInfoBoard)p2PAudioConnection.AudioOutput.BoardId, P2PUpdateReason.DstUpdated);
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				IonLogger.GetInstance().Log(TraceModule.MEDIA, ex);
			}
			return retVal;
		}
		#endregion

		#region Event Subsciption Methods

		/// <summary>
		/// Called when a board is started
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="topicName"></param>
		/// <param name="e"></param>
		[EventSubscriber("System/BoardStarted")]
		public void OnCpuStart(object sender, string topicName, EventArgs e)
		{
			ProfilerHelper.Start("OnCpuStart", "AudioOutputManagerService");

			// Get arguments
			EventManagerArgs args = (EventManagerArgs)e;

            // The board id and the IsNew flag are read from the event arguments.
            IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.Information, "Board {0} started.", args[EventArgsNames.BoardId]);
            bool isNew = Convert.ToBoolean(args[EventArgsNames.IsNew]);

            // Boards numbered 100 and above are ignored before any setup.
            if (Convert.ToInt32(args[EventArgsNames.BoardId]) >= 100)
            {
                // Boards with an id of 100 and above are not handled by this service
                return;
            }

            // A board reported as new gets its outputs, decoders and connections created; a known
            // board only gets its native outputs and configuration set up again.
            SetupAudio(args[EventArgsNames.BoardId], isNew);

            // Listeners are told the instance list changed only when instances were created.
            if (isNew)
            {
                args = new EventManagerArgs(this.GetType().Name);
                EventManager.GetInstance().Fire(this, "System/InstancesUpdated", args);
            }

			ProfilerHelper.Stop("OnCpuStart", "AudioOutputManagerService");
		}

		/// <summary>
		/// Called when a board is stopping
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="topicName"></param>
		/// <param name="e"></param>
		[EventSubscriber("System/BoardStopped")]
		public void OnCpuStop(object sender, string topicName, EventArgs e)
		{
			// Get arguments
			EventManagerArgs args = (EventManagerArgs)e;

            IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.Information, "Board {0} stopped.", args[EventArgsNames.BoardId]);

            // Removes every output of the stopped board, together with its decoders and
            // connections.
            RemoveAudio(args[EventArgsNames.BoardId]);

            // Unlike OnCpuStart, this notification is fired on every stop.
            args = new EventManagerArgs(this.GetType().Name);
            EventManager.GetInstance().Fire(this, "System/InstancesUpdated", args);
		}

        /// <summary>
        /// Called when the media type of an audio output changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="topicName"></param>
        /// <param name="e"></param>
        [EventSubscriber("AudioOutput/MediaChange")]
        public void OnMediaTypeChange(object sender, string topicName, EventArgs e)
        {
            // Get arguments
            EventManagerArgs args = (EventManagerArgs)e;
            // Keeps the original arguments so a rewritten copy with a new source can be built from
            // them.
            EventManagerArgs oldArgs = (EventManagerArgs)e;
            bool bIsAudioOutput = false;

            // A source not beginning with "audiooutput" is rewritten into that form: for "x_3/y_0"
            // the number after '_' in the first part gives 3, the one in the second part plus one
            // gives 1, and the new source is "audiooutput_1:3".
            if (!args.Source.StartsWith("audiooutput"))
            {
                string[] pts1 = args.Source.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                int inputId = Convert.ToInt32(pts1[0].Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[1]);
                int cpuId = Convert.ToInt32(pts1[1].Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[1]) + 1;
                string newID = cpuId.ToString() + ":" + inputId.ToString();

                // The rewritten arguments keep the original values but carry the new source.
                args = new EventManagerArgs(oldArgs, "audiooutput" + "_" + newID);
            }
            else if (args.Source.IndexOf(':') == -1)
            {
                // Must have :0
                args = new EventManagerArgs(oldArgs, args.Source + ":0");
            }

            // The text after '_' is the key into m_AudioOutputs, "1:3" in the example above.
            string[] pts = args.Source.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);

            if (m_AudioOutputs.ContainsKey(pts[1]))
            {
                bIsAudioOutput = true;
            }

            if (bIsAudioOutput)
            {
                IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.Information, "Updating media type on audio ouptut {0}.", pts[1]);
                string mediaType;
                // Maps the codec value to the name stored on the output; MA maps to "MP3" and any
                // value not listed falls back to "PCM".
                switch ((MediaProviderRpcAudioOutputCodec)args["MediaType"])
                {
                    case MediaProviderRpcAudioOutputCodec.G711:
                        mediaType = "G711";
                        break;
                    case MediaProviderRpcAudioOutputCodec.AAC:
                        mediaType = "AAC";
                        break;
                    case MediaProviderRpcAudioOutputCodec.MA:
                        mediaType = "MP3";
                        break;
                    default:
                        mediaType = "PCM";
                        break;
                }

                try
                {
                    // A failure to set the codec is logged, and processing still goes on to the
                    // sampling and the update event.
                    m_AudioOutputs[pts[1]].Codec = mediaType;
                }
                catch (Exception ex)
                {
                    IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.Error, "Error while setting the decoder to {0}((1)) on {2}.", mediaType, args["MediaType"], pts[1]);
                    IonLogger.GetInstance().Log(TraceModule.MEDIA, ex);
                }

                // Sampling is applied only when the event carries it and the output has at least
                // one decoder; the first decoder receives it.
                if (args["Sampling"] != null && m_AudioOutputs[pts[1]].AudioDecoderList.Count > 0)
                {
                    try
                    {
                        int sampling = Convert.ToInt32(args["Sampling"]);

                        m_AudioOutputs[pts[1]].AudioDecoderList[0].Sampling = sampling;
                    }
                    catch (Exception ex)
                    {
                        IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.Error, "Error while setting the Sampling on " + pts[1] + ".");
                        IonLogger.GetInstance().Log(TraceModule.MEDIA, ex);
                    }
                }

                // The persistence event is fired for any output found, even if setting the codec
                // or the sampling failed.
                SendDataTypeUpdateEvent(m_AudioOutputs[pts[1]]);
            }
            else
            {
                IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.Information, "Updating audio ouptut {0} not found.", pts[1]);
            }
        }

        /// <summary>
        /// Called when the liveness of an RTSP stream changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="topicName"></param>
        /// <param name="e"></param>
        [EventSubscriber("RTSP/StreamLiveness")]
        public void OnRtspStreamLiveness(object sender, string topicName, EventArgs e)
        {
            // Get arguments
            EventManagerArgs args = (EventManagerArgs)e;
            // Starts as true, so an IsAlive value other than "yes" or "no" is logged and then
            // treated as alive.
            bool isAlive = true;

            // The value is unboxed directly, so the event must carry StreamId as a uint.
            uint streamId = (uint) args["StreamId"];
            foreach (IAudioOutput audioOutInstance in m_AudioOutputs.Values)
            {
                // Only the first output whose connection has this stream id is handled; the loop
                // stops there either way.
                if(audioOutInstance.P2PConnection.StreamId == streamId)
                {
                    if (args["IsAlive"] as string == "yes")
                    {
                        isAlive = true;
                    }
                    else if (args["IsAlive"] as string == "no")
                    {
                        isAlive = false;
                    }
                    else
                    {
                        IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.Verbose, "Unknown/invalid event argument IsAlive = {0}", args["IsAlive"] as string);
                    }

                    if (isAlive)
                    {
                        break;
                    }
                    else
                    {
                        // A stream reported dead resets that output's codec to "PCM"; a live
                        // stream changes nothing.
                        audioOutInstance.Codec = "PCM";
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Method called when digital input state changes (but not when event state is enabled)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="topicName"></param>
        /// <param name="e"></param>
        [EventSubscriber("InputPin/StateChange")]
        public void OnInputStateChanged(object sender, string topicName, EventArgs e)
        {
            // Get arguments
            EventManagerArgs args = (EventManagerArgs)e;

            lock (m_LockObject)
            {
                // Keys are copied so the loop reads from a fixed list.
                List<int> keys = new List<int>(m_AudioOutputsUID.Keys);
                foreach (int id in keys)
                {
                    AudioOutput audioOutput = m_AudioOutputsUID[id];
                    // Outputs whose PtlIo equals the event source exactly receive the new state
                    // text; other outputs are untouched.
                    if (String.Compare(audioOutput.PtlIo, args.Source) == 0)
                        audioOutput.UpdateInputPinState(Convert.ToString(args["state"]));
                }
            }
        }

        /// <summary>
        /// Registered only through GetEventSubscribers under "BCSilentMode/StateChange", since it
        /// has no subscriber attribute.
        /// </summary>
        public void OnSilentModeStateChanged(object sender, string topicName, EventArgs e)
        {
            // Get arguments
            EventManagerArgs args = (EventManagerArgs)e;

            lock (m_LockObject)
            {
                // Only the state "on" mutes; every other value, including a missing one, unmutes.
                bool mute = (Convert.ToString(args["state"]) == "on");
                List<int> keys = new List<int>(m_AudioOutputsUID.Keys);
                foreach (int id in keys)
                {
                    AudioOutput audioOutput = m_AudioOutputsUID[id];
                    audioOutput.SilentMode = mute;
                    // Only the gain is pushed to the destination, and it is pushed to every output
                    // whatever its board.
                    audioOutput.SetConfigToDestination(new PropertyNameList("Gain"));
                }
            }
        }
        #endregion
        /// <summary>
        /// Enables the point to point connection of the audio output toward the client
        /// </summary>
        /// <param name="audioOutput"></param>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="codec"></param>
        /// <returns>Session ID</returns>
        int InternalStart(IAudioOutput audioOutput, string ip, Int32 port, string codec)
        {
            // The codec is written only when it differs; this happens before the address check
            // below, so it stays in effect even if the call then throws.
            if (String.Compare(audioOutput.Codec, codec) != 0)
            {
                audioOutput.Codec = codec;
            }

            // Only a P2PAudioOutputConnection can be started; an output without one throws
            // InvalidDataException.
            P2PAudioOutputConnection conn = audioOutput.P2PConnection as P2PAudioOutputConnection;

            if (conn == null)
                throw new InvalidDataException();

            lock (m_LockService)
            {
                // Verify that ip address parses fine
                if (IPAddressEx.TryParse(ip) == null)
                    throw new InvalidDataException();

                // Check if connection is already enabled, then disable it
                if (conn.Enabled == true)
                {
                    // A connection already in use is closed first so the new destination replaces
                    // it; a failed close is only logged.
                    conn.Enabled = false;
                    if (!UpdateP2PConnections((BoardInfoBoard)conn.AudioOutput.BoardId, P2PUpdateReason.DstUpdated))
                    {
                        IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.Error, "Unable to close connection {0}", conn.InstanceName);
                    }
                }

                // The connection is set passive toward the client address and port; the port is
                // narrowed to UInt16.
                conn.Enabled = true;
                conn.DstAddress = ip;
                conn.DstPort = (UInt16)port;
                conn.ConnectionType = "passive";

                // Each start gets a new session id, which is what the caller later passes to Stop.
                conn.GenerateNewSessionId();

                if (!UpdateP2PConnections((BoardInfoBoard)conn.AudioOutput.BoardId, P2PUpdateReason.DstUpdated))
                {
                    // When the update fails, the connection is disabled and that state pushed
                    // again before throwing, so it does not stay enabled with a destination that
                    // was never set up.
                    conn.Enabled = false;
                    UpdateP2PConnections((BoardInfoBoard)conn.AudioOutput.BoardId, P2PUpdateReason.DstUpdated);

                    throw new InvalidDataException("Conn setup failed");
                }
            }

            return conn.SessionId;
        }

        /// <summary>
        /// Gets the property info and its instance from the alternate property name
        /// </summary>
        /// <param name="propertyName"></param>
        protected override PropertyInfo GetPropertyInfo(string propertyName, string alternatePropertyName, out object instance)
        {
            // Resolution order is decoder, then connection, then output; a property name that does
            // not exist on the chosen object gives null with that object still in instance.
            PropertyInfo propertyInfo = null;
            instance = null;
            try
            {
                // Get audio output from alt name
                IAudioOutput audioOutput;
                IAudioDecoder audioDecoder;
                IP2PMediaOutputConnection p2pConn;
                GetAudioOutputDecoder(alternatePropertyName, out audioOutput, out audioDecoder, out p2pConn);

                // No output matches the alternate name, so neither a property nor an instance is
                // returned.
                if (audioOutput == null)
                    return null;

                if (audioDecoder != null)
                {
                    propertyInfo = audioDecoder.GetType().GetProperty(propertyName);
                    instance = audioDecoder;
                }
                else if (p2pConn != null)
                {
                    propertyInfo = p2pConn.GetType().GetProperty(propertyName);
                    instance = p2pConn;
                }
                else
                {
                    propertyInfo = audioOutput.GetType().GetProperty(propertyName);
                    instance = audioOutput;
                }
            }
            catch { }

            // Exceptions from parsing or reflection are swallowed, so a malformed name yields
            // null, the same as an unknown one.
            return propertyInfo;
        }

        public void GetAudioOutputDecoder(string alternatePropertyName, out IAudioOutput audioOutput, out IAudioDecoder audioDecoder, out IP2PMediaOutputConnection p2pConn)
        {
            audioOutput = null;
            audioDecoder = null;
            p2pConn = null;

            // A single leading slash is removed, so "/audiooutput_2.codec" and
            // "audiooutput_2.codec" resolve alike.
            if (alternatePropertyName.StartsWith("/"))
            {
                alternatePropertyName = alternatePropertyName.Remove(0, 1);
            }
            string[] pNames;
            // A slash after the first character means the parts are '/' separated; otherwise they
            // are '.' separated.
            if (alternatePropertyName.IndexOf('/') > 0)
            {
                pNames = alternatePropertyName.Split(new char[] { '/' });
            }
            else
            {
                pNames = alternatePropertyName.Split(new char[] { '.' });
            }

            // The first part must contain '_'; "audiooutput_2" gives "2" as the instance text, and
            // without '_' nothing is resolved.
            string[] propIdInstance = pNames[0].Split(new char[] { '_' });
            if (propIdInstance == null || propIdInstance.Length <= 1)
            {
                return;
            }

            string[] propInstance;
            // An instance text without ':' gets instance "0", so "2" becomes the key "2:0" and
            // "1:3" is used as is.
            if (propIdInstance[1].Contains(":"))
            {
                propInstance = propIdInstance[1].Split(new char[] { ':' });
            }
            else
            {
                propInstance = new string[2];
                propInstance[0] = propIdInstance[1];
                propInstance[1] = "0";
            }

            string audioOutputName = propInstance[0] + ":" + propInstance[1];
            if (!m_AudioOutputs.ContainsKey(audioOutputName))
            {
                return;
            }

            audioOutput = m_AudioOutputs[audioOutputName];

            if (audioOutput == null)
                return;

            // A second part of exactly "codec" selects the output's first decoder; an output with
            // no decoder makes the whole lookup fail, including the output.
            if (string.Compare("codec", pNames[1]) == 0)
            {
                List<IAudioDecoder> audioDecoderList = audioOutput.AudioDecoderList;
                if (0 != audioDecoderList.Count)
                {
                    audioDecoder = audioDecoderList[0];
                }

                if (audioDecoder == null)
                {
                    audioOutput = null;
                    return;
                }
            } else if (pNames[1].Equals("p2pconnection_1"))
            {
                // "p2pconnection_1" selects the output's connection; any other second part leaves
                // only the output resolved.
                p2pConn = audioOutput.P2PConnection;
            }
        }

        /// <summary>
        /// Returns true when the connection manager reports at least one update; with two matching
        /// connections returning 1 each, the total 2 gives true, and a board with no connections
        /// gives false.
        /// </summary>
        public bool UpdateP2PConnections(BoardInfoBoard boardId, P2PUpdateReason reason)
        {
            IP2PConnectionManager manager = P2PConnectionManager.GetInstance();

            int count = 0;
            foreach (P2PAudioOutputConnection conn in m_P2PAudioConnections.Values)
            {
                // BOARDINFO_BOARD_ALL matches every connection whatever board its output is on.
                if (conn.AudioOutput.BoardId == (int)boardId || boardId == BoardInfoBoard.BOARDINFO_BOARD_ALL)
                {
                    // Make sure we update matching board or everything
                    count += manager.UpdateMediaOutputConnection(conn, reason);
                }
            }

            return (count > 0) ? true : false;
        }

        private void RemoveAudio(object context)
        {
            // The event value is unboxed straight to the board enum.
            BoardInfoBoard boardId = (BoardInfoBoard)context;

            // The shutdown update is pushed while the connections are still stored, because
            // RemoveAudioOutput then drops them from m_P2PAudioConnections.
            UpdateP2PConnections(boardId, P2PUpdateReason.Shutdown);

            RemoveAudioOutput(boardId);
        }
        /// <summary>
        /// Method responsible for the setup of the audio outputs
        /// </summary>
        /// <param name="context"></param>
        /// <param name="isNew"></param>
        private void SetupAudio(object context, bool isNew)
        {
            // Cleared when creating a native output fails; the start step and the connection
            // update are then skipped.
            bool bCreationSuccess = true;
            BoardInfoBoard boardId = (BoardInfoBoard) context;
            IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.Verbose, "Setup Audio Output for board: {0}", boardId.ToString());

            BoardInfoBoardFamily family = BoardInfoWrapper.GetBoardFamily(boardId);

            BoardInfoBoardCpuInfo bii = new BoardInfoBoardCpuInfo
            {
                BoardId = boardId,
                CpuId = BoardInfoCpu.BOARDINFO_CPU_ALL
            };

            // Counts outputs over all CPUs of the board.
            uint audio_output_count = BoardInfoWrapper.GetAudioOutputCount(bii);

            // On real hardware, a node board that reports outputs also needs its device node;
            // without it the health state is degraded and nothing is created for the board.
            if ((family == BoardInfoBoardFamily.NODE) && (audio_output_count > 0) && (ConfigurationSettings.GetInstance().IsEmulator == false))
            {
                // If the Max9867 isn't there then we don't want to create the audio outputs.
                if (!File.Exists("/dev/Max9867"))
                {
                    m_Logger.Log(TraceModule.MEDIA, TraceLevel.Error, "AudioOutputManagerService: Encoder not detected");
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.degraded;
                    HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                    return;
                }
            }

            lock (m_LockObject)
            {
                // For a new board, outputs come first, since decoders and connections are created
                // for outputs already stored for that board.
                if (isNew)
                {
                    //create audio outputs based on information from the board
                    CreateAudioOutput(boardId);

                    //create audio decoders 
                    CreateAudioDecoder(boardId);

                    //create p2p 
                    CreateP2PAudioConnection(boardId);
                }

                //Get list of audio output instances created on this board and configure sink and source
                var enumAudioOutput = m_AudioOutputsUID.GetEnumerator();
                // Collects the outputs whose native creation and configuration went through, for
                // the start step below.
                List<IAudioOutput> audioList = new List<IAudioOutput>();
                while (enumAudioOutput.MoveNext())
                {
                    IAudioOutput audioOutInstance = enumAudioOutput.Current.Value;
                    if (audioOutInstance.BoardId == (int)boardId)
                    {
                        //create outputs
                        MediaProviderRpcAudioInputCreationMode creationMode = MediaProviderRpcAudioInputCreationMode.SPLIT;

                        // Each native output is created in SPLIT mode on its remote CPU; a nonzero
                        // return reboots that board and ends the loop, so later outputs of the
                        // board are not created.
                        if (!ConfigurationSettings.GetInstance().IsEmulator && OutputLibWrap.AudioOutputManagerCreateOutput(this.m_UnmanagedInst, audioOutInstance.RemoteCpu.BoardId, audioOutInstance.RemoteCpu.CpuId, audioOutInstance.BoardInput, creationMode) != 0)
                        {
                            CpuManager.GetInstance().RebootBoard((int)audioOutInstance.RemoteCpu.BoardId, RebootInfo.AudioInputOutputError);
                            IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.Error, "Creation of audio output {0} on board:cpu {1}:{2} failed, Board rebooted",
                                audioOutInstance.BoardInput,
                                audioOutInstance.RemoteCpu.BoardId, audioOutInstance.RemoteCpu.CpuId);
                            bCreationSuccess = false;
                            break;
                        }

                        try
                        {
                            // A null name list pushes the whole configuration of the output, then
                            // of each of its decoders; failures are logged and do not stop setup.
                            audioOutInstance.SetConfigToDestination(null);
                        }
                        catch (Exception ex)
                        {
                            IonLogger.GetInstance().Log(TraceModule.MEDIA, ex);
                        }

                        foreach (IAudioDecoder dec in audioOutInstance.AudioDecoderList)
                        {
                            try
                            {
                                dec.SetConfigToDestination(null);
                            }
                            catch (Exception ex)
                            {
                                IonLogger.GetInstance().Log(TraceModule.MEDIA, ex);
                            }
                        }

                        audioList.Add(audioOutInstance);
                    }
                }

                // Native outputs are started only when every creation succeeded, and only outside
                // the emulator.
                if(bCreationSuccess)
                {
                    foreach (IAudioOutput audioOutInstance in audioList)
                    {
                        if (!ConfigurationSettings.GetInstance().IsEmulator)
                        {
                            int outputLibRetVal = OutputLibWrap.AudioOutputManagerStartOutput(this.m_UnmanagedInst, audioOutInstance.RemoteCpu.BoardId, audioOutInstance.RemoteCpu.CpuId, audioOutInstance.BoardInput);
                        }
                    }

                    // Connections of this board are pushed with reason Create after the outputs
                    // were started.
                    UpdateP2PConnections(boardId, P2PUpdateReason.Create);
                }
            }
        }
        /// <summary>
        /// Method responsible for the creation of the outputs
        /// </summary>
        /// <param name="BoardId"></param>
        /// <returns></returns>
        private bool CreateAudioOutput(BoardInfoBoard BoardId)
        {
            // The loop index is also the board input number searched for in stored configurations.
            int i;
            try
            {
                BoardInfoBoardCpuInfo bii;
                bii.BoardId = BoardId;
                bii.CpuId = BoardInfoCpu.BOARDINFO_CPU_ALL;

                // The number of outputs comes from the board information over all CPUs; the
                // emulator forces it to 1.
                int nbOfOutputs = (int)BoardInfoWrapper.GetAudioOutputCount(bii);
                BoardInfoBoardType type = BoardInfoWrapper.GetBoardType(BoardId);
                BoardInfoOemId oemId = BoardInfoWrapper.GetOemId();

                IonLogger.GetInstance().Log(TraceModule.MEDIA, TraceLevel.Verbose, "Creating {0} audio outputs", nbOfOutputs);

                if (ConfigurationSettings.GetInstance().IsEmulator)
                {
                    nbOfOutputs = 1;
                }


                // A board without outputs is a success, and the decoder and connection steps then
                // find nothing to build for it.
                if (nbOfOutputs == 0)
                    // There is no audio output to create, it's not an error
                    return true;

                // The "-1" entry is the template for outputs that have no stored configuration;
                // its BoardId is set to this board before use.
                AudioOutputConfiguration audioOutputConfiguration = Configuration.Retrieve("-1", "AudioOutput", typeof(AudioOutputConfiguration), true) as AudioOutputConfiguration;
                if (audioOutputConfiguration != null)
                {
                    audioOutputConfiguration["BoardId"] = (int)bii.BoardId;

                    List<AudioOutputConfiguration> audioOutputConfigList = Configuration.RetrieveList<AudioOutputConfiguration>("AudioOutput");
                    if (m_UpdatedOutputUniqueId == false)
                    {
                        // The unique id counter is raised to the largest stored id once per
                        // service lifetime, so new outputs do not reuse a stored id.
                        AudioOutput.UpdateMaxUniqueId(audioOutputConfigList.Max(a => a.GetUniqueIdInt()));
                        m_UpdatedOutputUniqueId = true;
                    }

                    using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required))
                    {
                        try
                        {
                            for (i = 0; i < nbOfOutputs; i++)
                            {
                                AudioOutput AudioOutput = null;

                                // A stored configuration is reused when its unique id is positive
                                // and its BoardId and BoardInput match this board and index; for
                                // board 2 with two outputs, indexes 0 and 1 are searched in turn.
                                AudioOutputConfiguration config = audioOutputConfigList
                                    .Where(cfg => (cfg.GetUniqueIdInt() > 0) && (Convert.ToInt32(cfg["BoardId"]) == (int)BoardId) && (Convert.ToInt32(cfg["BoardInput"]) == i))
                                    .FirstOrDefault();

                                if (config != null)
                                    AudioOutput = new AudioOutput(this.m_UnmanagedInst, config);
                                if (AudioOutput == null)
                                    AudioOutput = new AudioOutput(this.m_UnmanagedInst, i, audioOutputConfiguration);

                                if (AudioOutput != null)
                                {
                                    // Each output is stored under both keys: its text id for name
                                    // lookups and its numeric id for the rest of the service.
                                    m_AudioOutputs[AudioOutput.AudioOutputId] = AudioOutput;
                                    m_AudioOutputsUID[AudioOutput.Id] = AudioOutput;
                                }
                            }

                            transaction.Complete();
                        }
                        catch
                        {
                            // Returning here disposes the scope without Complete, so the
                            // transaction is rolled back; outputs already added to the
                            // dictionaries stay there.
                            return false;
                        }
                    }
                }
                else { return false; }

            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Method responsible for the creation of the decoders
        /// </summary>
        /// <param name="BoardId"></param>
        /// <returns></returns>
        private bool CreateAudioDecoder(BoardInfoBoard BoardId)
        {
            try
            {
                BoardInfoBoardCpuInfo bii;
                bii.BoardId = BoardId;
                bii.CpuId = BoardInfoCpu.BOARDINFO_CPU_ALL;

                // One decoder is created for each output.
                int nbOfOutputs = 1; //only supporting one per audio output

                // Template for decoders without a stored configuration; without it no decoder is
                // created and the method returns false.
                AudioDecoderConfiguration decoderConfiguration = Configuration.Retrieve("-1", "AudioDecoder", typeof(AudioDecoderConfiguration), false) as AudioDecoderConfiguration;
                if (decoderConfiguration != null)
                {
                    List<AudioDecoderConfiguration> audioDecoderConfigList = Configuration.RetrieveList<AudioDecoderConfiguration>("AudioDecoder");
                    
                    // Update UniqueId counter
                    if (m_UpdatedDecoderUniqueId == false)
                    {
                        AudioDecoder.UpdateMaxUniqueId(audioDecoderConfigList.Max(x => x.GetUniqueIdInt()));
                        m_UpdatedDecoderUniqueId = true;
                    }

                    using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required))
                    {
                        try
                        {
                            var enumAudioOutput = m_AudioOutputsUID.GetEnumerator();
                            while (enumAudioOutput.MoveNext())
                            {
                                IAudioOutput ao = enumAudioOutput.Current.Value;
                                Int32 decoderInternalId = 0;

                                if (ao.BoardId == (int)BoardId)
                                {
                                    for (decoderInternalId = 0; decoderInternalId < nbOfOutputs; decoderInternalId++)
                                    {
                                        AudioDecoder Decoder = null;

                                        StreamIdGenerator.GetAudioOutputStreamId(BoardId, (uint)ao.BoardInput);
                                        // A stored decoder matches on the owning output's numeric
                                        // id and on its internal index, 0 here.
                                        AudioDecoderConfiguration config = audioDecoderConfigList
                                            .Where(x => (Convert.ToInt32(x["AudioOutputUniqueId"]) == ao.Id) && (Convert.ToInt32(x["InternalId"]) == decoderInternalId))
                                            .FirstOrDefault();
                                        if (config != null)
                                            Decoder = new AudioDecoder(this.m_UnmanagedInst, ao, config);

                                        // Without a stored match a new decoder is built from the
                                        // template for this output and index.
                                        if (Decoder == null)
                                            Decoder = new AudioDecoder(this.m_UnmanagedInst, ao, decoderConfiguration, decoderInternalId);

                                        if (Decoder != null)
                                        {
                                            // Add throws on a duplicate decoder id, which the
                                            // catch below turns into a logged false with the
                                            // transaction rolled back.
                                            this.m_AudioDecoders.Add(Decoder.Id, Decoder);
                                            // The decoder is attached to the output named by its
                                            // own AudioOutputUniqueId, which the lookup above ties
                                            // to the output being processed.
                                            this.m_AudioOutputsUID[Decoder.AudioOutputUniqueId].AddAudioDecoder(Decoder);
                                        }
                                    }
                                }
                            }
                            transaction.Complete();
                        }
                        catch (Exception Ex)
                        {
                            IonLogger.GetInstance().Log(TraceModule.MEDIA, Ex);
                            //log the error
                            return false;
                        }
                    }
                }
                else { return false; }

            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Method responsible for the creation of the point to point connections
        /// </summary>
        /// <param name="BoardId"></param>
        /// <returns></returns>
        private bool CreateP2PAudioConnection(BoardInfoBoard BoardId)
        {
            bool retVal = true;
            try
            {
                // The "-1" entry is the template for connections without a stored configuration;
                // both it and the stored list are needed to continue.
                P2PMediaOutputConnectionConfiguration config = Configuration.Retrieve<P2PMediaOutputConnectionConfiguration>("-1", "P2PMediaOutputConnection", false);
                List<P2PMediaOutputConnectionConfiguration> configList = Configuration.RetrieveList<P2PMediaOutputConnectionConfiguration>("P2PMediaOutputConnection");
                if (config != null && configList != null )
                {
                    using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required))
                    {
                        var enumAudioOutput = m_AudioOutputsUID.GetEnumerator();
                        while (enumAudioOutput.MoveNext())
                        {
                            AudioOutput ao = enumAudioOutput.Current.Value;
                            if (ao.BoardId == (int)BoardId)
                            {
                                P2PAudioOutputConnection p2PAudioConnection = null;

                                // A stored connection matches when its media type parses, ignoring
                                // case, to AUDIO_OUTPUT, its DstOutput equals the output's text id
                                // and its Instance is 1.
                                P2PMediaOutputConnectionConfiguration conn = configList
                                    .Where(x => ((P2PConnectionMediaType)Enum.Parse(typeof(P2PConnectionMediaType), x["MediaType"] as String, true) == P2PConnectionMediaType.AUDIO_OUTPUT) && x["DstOutput"] as String == ao.AudioOutputId && Convert.ToInt32(x["Instance"]) == 1)
                                    .FirstOrDefault();
                                if (conn != null)
                                    p2PAudioConnection = new P2PAudioOutputConnection(ao, conn);

                                // A new connection gets the next connection id and instance 1, the
                                // same instance number the stored search expects.
                                if (p2PAudioConnection == null)
                                    p2PAudioConnection = new P2PAudioOutputConnection(ao, config, P2PMediaOutputConnection.GetNextConnectionId(), 1);

                                p2PAudioConnection.StreamMediaType = MediaBufferMediaType.AUDIO;
                                // The stream id is derived from the output's board and board
                                // input, so OnRtspStreamLiveness can match streams back to this
                                // output.
                                p2PAudioConnection.StreamId = StreamIdGenerator.GetAudioOutputStreamId((BoardInfoBoard)p2PAudioConnection.AudioOutput.BoardId, (uint)p2PAudioConnection.AudioOutput.BoardInput);

                                m_P2PAudioConnections.Add(p2PAudioConnection.UniqueId, p2PAudioConnection);
                                // The output keeps a reference to its connection, which
                                // InternalStart, GetAudioOutputDecoder and the liveness handler
                                // read.
                                m_AudioOutputsUID[ao.Id].P2PConnection = p2PAudioConnection;
                            }
                        }
                        // Any exception before this line, including a media type that does not
                        // parse, rolls the transaction back and makes the method return false.
                        transaction.Complete();
                    }
                }
                else { retVal = false; }           

            }
            catch
            {
                retVal = false;
            }

            return retVal;
        }

        private void RemoveAudioOutput(BoardInfoBoard boardId)
        {
            lock (m_LockObject)
            {
                // Keys are copied first because entries are removed from the dictionary inside the
                // loop.
                int[] Keys = new int[m_AudioOutputsUID.Keys.Count];
                this.m_AudioOutputsUID.Keys.CopyTo(Keys, 0);

                //Remove all instances that are the same board
                foreach (int k in Keys)//Key is AudioOutputId
                {
                    IAudioOutput audioInstanceId = m_AudioOutputsUID[k];
                    // BOARDINFO_BOARD_ALL removes every output whatever its board.
                    if (audioInstanceId.BoardId == (int)boardId || boardId == BoardInfoBoard.BOARDINFO_BOARD_ALL)
                    {
                        m_AudioOutputsUID.Remove(k);
                        m_AudioOutputs.Remove(audioInstanceId.AudioOutputId);

                        // Decoders are removed from the service map and disposed when they
                        // implement IDisposable.
                        foreach (IAudioDecoder decoder in audioInstanceId.AudioDecoderList)
                        {
                            m_AudioDecoders.Remove(decoder.Id); //logically could not being in the list
                            if (decoder is IDisposable)
                                ((IDisposable)decoder).Dispose();
                        }

                        // Matching connections are collected and removed after the loop, because a
                        // dictionary cannot change while its values are enumerated.
                        List<int> conKeysDel = new List<int>();
                        foreach (P2PAudioOutputConnection p2pcon in m_P2PAudioConnections.Values)
                        {
                            if (p2pcon.AudioOutput.AudioOutputId == audioInstanceId.AudioOutputId)
                            {
                                conKeysDel.Add(p2pcon.UniqueId);
                                if (p2pcon is IDisposable)
                                    ((IDisposable)p2pcon).Dispose();
                            }
                        }
                        if (conKeysDel.Count > 0)
                        {
                            foreach (int conKey in conKeysDel)
                            {
                                m_P2PAudioConnections.Remove(conKey);
                            }
                            conKeysDel.Clear();
                        }

                        // The output is disposed last, after its decoders and connections.
                        if (audioInstanceId is IDisposable)
                            ((IDisposable)audioInstanceId).Dispose();
                    }
                }
            }
        }

        private void SetPropertyOwner(PropertyNameList propertyNames)
        {
            List<PropertyName>.Enumerator pNames = propertyNames.GetEnumerator();
            while (pNames.MoveNext())
            {
                IAudioOutput audioOutput;
                IAudioDecoder audioDecoder;
                IP2PMediaOutputConnection p2pConn;

                GetAudioOutputDecoder(pNames.Current.AlternateName, out audioOutput, out audioDecoder, out p2pConn);

                // The owner is the decoder, else the connection, else the output, which stays null
                // when the name resolves to no output.
                if (audioDecoder != null)
                    pNames.Current.Owner = audioDecoder;
                else if (p2pConn != null)
                    pNames.Current.Owner = p2pConn;
                else
                    pNames.Current.Owner = audioOutput;
            }
        }

        private void SendDataTypeUpdateEvent(AudioOutput audioOutInstance)
        {
            List<ConfigurationChangedInfo> persistChange = new List<ConfigurationChangedInfo>();

            // Reports a change of the output's "Decoder" property under the attribute name
            // "<component name>.decoder", so the persistence listener stores the new codec.
            ConfigurationChangedInfo ci = new ConfigurationChangedInfo()
            {
                Instance = audioOutInstance,
                PropInfo = audioOutInstance.GetType().GetProperty("Decoder"),
                AttributeName = audioOutInstance.ComponentName + ".decoder",
                PropertyName = "Decoder"
            };

            persistChange.Add(ci);

            // The event source here is m_ComponentName, while SetProperties uses the service's
            // ToString text.
            EventManagerArgs eArgs = new EventManagerArgs(m_ComponentName);
            eArgs["ChangedList"] = persistChange;

            EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", eArgs);
        }

        /// <summary>
        /// Gets an audio output from its component name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public IAudioOutput GetAudioOutput(string name)
        {
            IAudioOutput AudioOutput = null;

            // A name without ':' gets ":0" appended, so "audiooutput_1" is searched as
            // "audiooutput_1:0".
            name = (name.Contains(":")) ? name : name + ":0";

            // Linear search by exact component name; null when no output matches.
            foreach (var ao in m_AudioOutputs.Values)
            {
                if (ao.ComponentName.Equals(name))
                {
                    AudioOutput = ao;
                    break;
                }
            }

            return AudioOutput;
        }

        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // Six topics are registered, including the silent mode topic, whose handler has no
            // subscriber attribute.
            return new List<EventSubscriberAttribute>()
            {
                new EventSubscriberAttribute("System/BoardStarted", OnCpuStart),
                new EventSubscriberAttribute("System/BoardStopped", OnCpuStop),
                new EventSubscriberAttribute("AudioOutput/MediaChange", OnMediaTypeChange),
				new EventSubscriberAttribute("RTSP/StreamLiveness", OnRtspStreamLiveness),
                new EventSubscriberAttribute("InputPin/StateChange", OnInputStateChanged),
                new EventSubscriberAttribute("BCSilentMode/StateChange", OnSilentModeStateChanged),
            }.GetEnumerator();
        }
    }
}
