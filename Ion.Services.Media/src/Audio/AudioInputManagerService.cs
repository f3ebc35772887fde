/*
 * Tracks the audio inputs of each board, the audio sources attached to them and their
 * point-to-point connections, building them from database configuration when a board starts and
 * tearing them down when it stops. Property reads, writes, reloads and saves are routed by parsing
 * an alternate name such as "audioinput_1:2/codec/x" into an input, source or connection object
 * and then using reflection on it. The native backend behind LibWrap is created, initialized and
 * started in Initialize and stopped, shut down and destroyed in Shutdown. HDMI events update
 * per-board caches of frequency, lock and coding, which are copied into inputs created later.
 * Streaming configuration events push multicast, TTL and MTU settings to sources and connections.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Service;
using Ion.Framework.Logging;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;
using Ion.Services.Media.Point_to_Point;
using Ion.Services.Media.Video;
using Ion.Services.Core;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Transactions;
using LibWrap = Ion.Services.Media.Audio.LibWrap;
using System.Diagnostics.CodeAnalysis;

namespace Ion.Services.Media.Audio
{
    /// <summary>
    /// Registers with the base service under "audioinputmanager", the same name GetInstanceNames
    /// compares against. State lives in dictionaries: inputs keyed by numeric unique id and again
    /// by AudioInputId, sources by source id, P2P connections by connection unique id, plus three
    /// per-board caches of HDMI frequency, lock and coding. Both input maps are filled together in
    /// CreateAudioInput and emptied together in RemoveAudioInput, so an input reachable by name is
    /// also reachable by id. The two unique-id flags make the maximum-id seeding in the Create
    /// methods run once per service lifetime. m_LockObject guards only some of these accesses.
    /// </summary>
    [DisplayName("ION AudioInput Manager Service")]
    [Description("AudioInput Manager Service")]
    [ServiceIdentifier("AudioInputManagerService")]
    [ServiceCategory("9734C346-5B79-4afd-B274-A1196D529CD7")]
    [ServiceVersion("1.0")]
    [EventPublisher("System/InstancesUpdated")]
    [EventPublisher("AudioInput/AudioSource/StreamingConfigurationChanged")]
    [HealthCheck("AudioInputManagerService", "Audio Input Manager", "internalservice", "Internal Services", HealthCheckState.initializing)]
    internal class AudioInputManagerService : BaseService, IAudioInputManager
    {
        #region Fields

        /// <summary>
        /// Dictionary of AudioInput instances per unique id.
        /// </summary>
        private readonly Dictionary<int, AudioInput> m_AudioInputsUID = new Dictionary<int, AudioInput>();

        /// <summary>
        /// Dictionary of AudioInput instances.
        /// </summary>
        private readonly Dictionary<string, AudioInput> m_AudioInputs = new Dictionary<string, AudioInput>();

        /// <summary>
        /// Dictionary of AudioSource instances.
        /// </summary>
        private readonly Dictionary<int, AudioSource> m_AudioSources = new Dictionary<int, AudioSource>();

        /// <summary>
        /// Audio connections for each master/slave board.
        /// </summary>
        private readonly Dictionary<int, P2PAudioInputConnection> m_P2PAudioConnections = new Dictionary<int, P2PAudioInputConnection>();

        /// <summary>
        /// Used to protect the data structure from parallel access.
        /// </summary>
        private readonly object m_LockObject = new object();

        /// <summary>
        /// Indicator that lets the app know that the unique id in the backup info has been updated.
        /// </summary>
        private bool m_UpdatedInputUniqueId = false;

        /// <summary>
        /// Indicator that lets the app know that the unique id in the backup source has been updated.
        /// </summary>
        private bool m_UpdatedSourceUniqueId = false;

        /// <summary>
        /// Keeps track of the HDMI frequencies
        /// </summary>
        private readonly Dictionary<int, int> m_BusFrequencies = new Dictionary<int, int>();

        /// <summary>
        /// To keep track of the VideoInput HDMI locks
        /// </summary>
        private readonly Dictionary<int, bool> m_HdmiLock = new Dictionary<int, bool>();

        /// <summary>
        /// To keep track of the plugNplay coding state
        /// </summary>
        private readonly Dictionary<int, bool> m_HdmiCoding = new Dictionary<int, bool>();

        #endregion


        #region Constructors


        /// <summary>
        /// Constructor.
        /// </summary>
        public AudioInputManagerService()
            : base("audioinputmanager", true)
        {
            // Count is registered with the base service here. Its getter is evaluated on every
            // read and depends on the calling board.
            AddPropertyRegInfo("Count");
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Initializes the database upon service startup.
        /// </summary>
        /// <returns>true on success.</returns>
        public override bool InitializeDatabase()
        {
            // Any exception from database creation is caught here. It marks the service critical
            // with a database-creation error code and returns false instead of propagating.
            try
            {

                // The three XML resource files and the three configuration names are given in
                // matching order. These tables back the Configuration.Retrieve and RetrieveList
                // calls in CreateAudioInput, CreateAudioSource and CreateP2PAudioConnection.
                CreateDatabase(new[] { "AudioInputConfiguration.xml", "AudioSourceConfiguration.xml", "P2PMediaInputConnectionConfiguration.xml" }, 
                                new[] { "AudioInputConfiguration", "AudioSourceConfiguration", "P2PMediaInputConnectionConfiguration" }, 
                                Resource.ResourceManager);
            } 
            catch
            {
                // The health state is set before the error code is added, so a watcher sees a
                // critical state together with the cause recorded for this service identifier.
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.database_creation_failure);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Initializes the service.
        /// </summary>
        /// <returns>true on success.</returns>
        public override bool Initialize()
        {
            try
            {
                // Base initialization must succeed before the native backend is touched. Every
                // failure path below records the same critical state and initialization error
                // code, so the health check does not show which step failed; only the exception
                // path also writes a log entry.
                if (!base.Initialize())
                {
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                    HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                    return false;
                }

                // The native backend has a three-step lifecycle: create, initialize, start.
                // Shutdown undoes it in reverse as stop, shutdown, destroy. The create call
                // returns nothing that is checked; initialize and start return booleans that abort
                // startup when false.
                LibWrap.AudioInputManagerServiceCreate();

                if (!LibWrap.AudioInputManagerServiceInitialize())
                {
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                    HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                    return false;
                }

                if (!LibWrap.AudioInputManagerServiceStart())
                {
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                    HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                    return false;
                }
            }
            catch (Exception ex)
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                m_Logger.Log(TraceModule.TraceMedia, "Initialization error", ex);

                return false;
            }

            // Healthy is only reached after the base initialization and both native calls have
            // succeeded without an exception.
            HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;

            return true;
        }

        /// <summary>
        /// Unloads the service backend
        /// </summary>
        public override void Shutdown()
        {
            // Audio for every board is removed before the native backend is stopped. RemoveAudio
            // first updates every P2P connection with the Shutdown reason, which can release
            // streams through the backend, and then disposes all inputs, sources and connections,
            // so the backend must still be running at this point.
            RemoveAudio(BoardInfoBoard.All);
            LibWrap.AudioInputManagerServiceStop();
            LibWrap.AudioInputManagerServiceShutdown();
            LibWrap.AudioInputManagerServiceDestroy();
            base.Shutdown();
        }

        /// <summary>
        /// Retrieves the property description of a list of properties.
        /// </summary>
        /// <param name="propertyNames">Collection of the properties to retrieve.</param>
        /// <param name="includePropertyAttribute">Indicates whether the return attributes include the PropertyAttribute</param>
        /// <returns>The list of property descriptions.</returns>
        public override List<PropertyDescription> GetProperties(PropertyNameList propertyNames, bool includePropertyAttribute)
        {
            // Resolves each requested name in this order: a description already registered with
            // the service manager under the alternate name, then a property on the input, source
            // or connection found by GetPropertyInfo, then a public property of this service, and
            // finally a generated unknown-property description. Exactly one description is added
            // per requested name, so the result has the same length as the request.
            List<PropertyDescription> propDescs = new List<PropertyDescription>(propertyNames.Count);

            foreach (PropertyName pn in propertyNames)
            {
                PropertyDescription propDesc = null;
                try
                {
                    // A registered description is returned as it is and skips reflection entirely,
                    // so its status and value come from whatever the service manager holds.
                    PropertyDescription localPropDesc = m_SvcMgr.GetPropertyDescription(pn.AlternateName);
                    if (localPropDesc != null)
                    {
                        propDescs.Add(localPropDesc);
                        continue;
                    }

                    // GetPropertyInfo parses the alternate name into the owning object and looks
                    // up the property by pn.Name on that object's type; instance receives that
                    // object, or null when nothing resolved.
                    PropertyInfo propInfo = GetPropertyInfo(pn.Name, pn.AlternateName, out Object instance);

                    if (propInfo == null)
                    {
                        // Try with main object
                        propInfo = GetType().GetProperty(pn.Name);

                        // The service's own properties, such as Count, are looked up by plain name
                        // only when the alternate name did not resolve to a child object.
                        if (propInfo == null)
                        {
                            propDesc = GenerateUnknownPropertyDesc(pn.Name, pn.AlternateName);
                        }
                        else
                        {
                            instance = this;
                        }
                    }

                    if (propInfo != null)
                    {
                        propDesc = new PropertyDescription(propInfo, pn, instance, includePropertyAttribute);
                    }
                }
                catch (NotSupportedException)
                {
                    // Reached when building the description throws NotSupportedException. propDesc
                    // is assigned only by the final statements of the try block, so it is normally
                    // still null here and a bare description carrying just the name is created
                    // before its status is set.
                    if (propDesc == null)
                    {
                        propDesc = new PropertyDescription(pn, null);
                    }
                    propDesc.Status = AttributeStatus.notsupported;
                }
                catch
                {
                    if (propDesc == null)
                    {
                        propDesc = new PropertyDescription(pn, null);
                    }
                    // Any other exception is reported per property as invalid instead of failing
                    // the whole request, so one bad name never removes the others from the result.
                    propDesc.Status = AttributeStatus.invalid;
                }

                propDescs.Add(propDesc);
            }
            return propDescs;
        }

        /// <summary>
        /// Sets the properties in the database but does not perform a refresh.
        /// </summary>
        /// <param name="properties">Properties to be changed.</param>
        /// <returns>The complete list of property descriptions.</returns>
        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            // Runs in four phases. Properties are grouped and prevalidated; each one is then
            // resolved, converted and set only when its value differs; every changed object
            // receives one SetConfigToDestination call with all of its changed names; finally
            // change events are fired. An exception from prevalidation propagates before any value
            // is written.
            List<ConfigurationChangedInfo> modifiedList;
            try
            {
                // SortProperties groups properties by input id and then by instance name. Names
                // that do not resolve to an input are left out of prevalidation but still go
                // through the loop below, where they usually end as notsupported.
                SortedPropList sortedList = SortProperties(properties);

                // Each input validates its own group of properties here. Any exception it raises
                // leaves the method through the rethrow below, so no value is set and no status is
                // written.
                PreValidateProperties(sortedList);

                IEnumerator<PropertyDescription> iter = properties.GetEnumerator();
                Object instance = null;
                // Keyed by the target object's ToString. Several properties on the same object
                // therefore collect into one name list and cause a single push to the destination
                // instead of one push per property.
                Dictionary<string, AudioInputSourceInfo> audioInputSourceInfoList = new Dictionary<string, AudioInputSourceInfo>();
                List<ConfigurationChangedInfo> changedInfoList = new List<ConfigurationChangedInfo>();
                // Set when any MulticastAuto value actually changed. It triggers the extra delayed
                // notification after the immediate event is fired.
                bool multicastAutoToggled = false;

                while (iter.MoveNext())
                {
                    PropertyInfo prop = null;
                    PropertyDescription propDesc = iter.Current;

                    // try to find the value in the list (reloading only the moified instance object)
                    PropertyDescription localPropDesc = m_SvcMgr.GetPropertyDescription(propDesc.AlternateName);
                    if (localPropDesc != null)
                    {
                        prop = localPropDesc.PropertyInfo;
                        instance = localPropDesc.Instance;
                    }

                    if (prop == null)
                    {
                        // GetPropertyInfo assigns its out parameter on every path, null first. The
                        // target object therefore comes only from the resolved input, source or
                        // connection and never stays as the service.
                        instance = this; // the master instance
                        prop = GetPropertyInfo(iter.Current.Name, iter.Current.AlternateName, out instance);
                    }

                    if (prop == null)
                    {
                        // Unresolved entries are marked notsupported, and their Namespace is left
                        // untouched.
                        propDesc.Status = AttributeStatus.notsupported;
                        continue;
                    }

                    // Only entries that arrive with status ok are applied; any other status passes
                    // through unchanged, and so does the Namespace.
                    if ((propDesc.Status == AttributeStatus.ok) ||
                        (propDesc.Status == AttributeStatus.ok))
                    {
                        // Read-only properties are reported as notwritable below without
                        // attempting a conversion.
                        if (prop.CanWrite)
                        {
                            try
                            {

                                // Enum properties are parsed from the incoming value with the
                                // case-sensitive Enum.Parse overload, so the value must be a
                                // string with the exact member name; a non-string value throws on
                                // the cast and ends as invalid. Other types go through
                                // Convert.ChangeType, for example the string "48000" becomes the
                                // int 48000 for an int property.
                                Object value = (prop.PropertyType.IsEnum) ?
                                        Enum.Parse(prop.PropertyType, ((string)(propDesc.Value)))
                                        : Convert.ChangeType(propDesc.Value, prop.PropertyType);
                                // Object.Equals compares the boxed current and new values, so
                                // writing 48000 over 48000 leaves the status nochange and adds
                                // nothing to the change list or the push list.
                                if (!Object.Equals(prop.GetValue(instance, null), value))
                                {
                                    prop.SetValue(instance, value, null);
                                    propDesc.Status = AttributeStatus.ok;
                                    // Records the object, property and alternate name. This list
                                    // becomes the ChangedList argument of the
                                    // configuration-changed event.
                                    ConfigurationChangedInfo info = new ConfigurationChangedInfo { Instance = instance, PropInfo = prop, AttributeName = iter.Current.AlternateName, PropertyName = prop.Name };
                                    changedInfoList.Add(info);
                                    // Compared against the reflected property name rather than the
                                    // requested name.
                                    if (prop.Name == "MulticastAuto")
                                    {
                                        multicastAutoToggled = true;
                                    }
                                    // The first change on an object starts its list; later changes
                                    // on the same object append to it.
                                    if (!audioInputSourceInfoList.ContainsKey(instance.ToString()))
                                    {
                                        AudioInputSourceInfo ccInfo = new AudioInputSourceInfo { Instance = instance };
                                        ccInfo.PNList.AddPropertyName(propDesc.Name);
                                        audioInputSourceInfoList.Add(instance.ToString(), ccInfo);
                                    }
                                    else
                                    {
                                        audioInputSourceInfoList[instance.ToString()].PNList.AddPropertyName(propDesc.Name);
                                    }
                                }
                                else
                                {
                                    propDesc.Status = AttributeStatus.nochange;
                                }

                            }
                            catch (NotSupportedException)
                            {
                                // NotSupportedException from conversion or from the setter marks
                                // only this entry; the loop continues with the next property.
                                propDesc.Status = AttributeStatus.notsupported;
                            }
                            catch
                            {
                                // Any other failure marks the entry invalid and replaces its value
                                // with the property's current value as a string, or null when that
                                // value is null, so the caller sees the value that is actually in
                                // effect.
                                propDesc.Status = AttributeStatus.invalid;
                                propDesc.Value = prop.GetValue(instance, null)?.ToString();
                            }
                        }
                        else
                        {
                            // Read-only properties report notwritable and keep the value the
                            // caller sent.
                            propDesc.Status = AttributeStatus.notwritable;
                        }
                        // The reflected type's full name is written for every entry that arrived
                        // as ok, whatever its outcome.
                        propDesc.Namespace = prop.ReflectedType.FullName;
                    }
                }

                // Save the configuration in the database
                foreach (

                    var audioInput in audioInputSourceInfoList)
                {
                    // Dispatch depends on whether the object implements an interface named
                    // IAudioInput or IAudioSource, matched by simple name. Those objects receive
                    // only their changed property names. Any other object, such as a P2P
                    // connection, causes a full restart of every P2P connection, once for each
                    // such object in the list.
                    if (audioInput.Value.Instance.GetType().GetInterface("IAudioInput") != null)
                    {
                        ((IAudioInput)audioInput.Value.Instance).SetConfigToDestination(audioInput.Value.PNList);
                    }
                    else if (audioInput.Value.Instance.GetType().GetInterface("IAudioSource") != null)
                    {
                        ((IAudioSource)audioInput.Value.Instance).SetConfigToDestination(audioInput.Value.PNList);
                    }
                    else
                    {
                        // This can only be a full save (no API calls)
                        UpdateP2PConnections(BoardInfoBoard.All, P2PUpdateReason.FullRestart);
                    }
                }

                // Events are fired only when at least one value really changed; a request made
                // entirely of nochange, invalid or notsupported entries fires nothing.
                if (changedInfoList.Count > 0)
                {
                    // Generate the configuration changed event.
                    EventManagerArgs args = new EventManagerArgs(ToString());
                    args["ChangedList"] = changedInfoList;
                    // The immediate event carries every changed property, regardless of which
                    // object owns it.
                    EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", args);

                    // After a MulticastAuto change the same list is sent again through
                    // SendDelayedConfigurationChanged with a delay argument of 1000.
                    if (multicastAutoToggled)
                    {
                        SendDelayedConfigurationChanged(changedInfoList, 1000);
                    }

                    // If bitrate quality changed we need to notify the clients that bitrate changed
                    modifiedList = new List<ConfigurationChangedInfo>();
                    // For every BitRateQuality entry whose status is not invalid, nochange
                    // included, the sibling description named "<component>.<subcomponent>.bitrate"
                    // is looked up. Components A and B, for example, give "A.B.bitrate". Entries
                    // with no registered sibling are skipped.
                    properties.ForEach(x =>
                    {
                        if (x.Name == "BitRateQuality" && x.Status != AttributeStatus.invalid)
                        {
                            string etherId = x.AlternateComponentName + "." + x.AlternateSubComponentName + ".bitrate";
                            PropertyDescription pd = m_SvcMgr.GetPropertyDescription(etherId);
                            if (pd != null)
                            {
                                modifiedList.Add(new ConfigurationChangedInfo { Instance = pd.Instance, PropInfo = pd.PropertyInfo, AttributeName = pd.AlternateName, PropertyName = pd.PropertyInfo.Name });
                            }
                        }
                    });
                    // Bitrate entries are announced only through the delayed send below, not
                    // through the immediate event above.
                    if (modifiedList.Count > 0)
                    {
                        // Generate the configuration changed event.
                        EventManagerArgs changedArgs = new EventManagerArgs(ToString());
                        changedArgs["ChangedList"] = modifiedList;

                        SendDelayedConfigurationChanged(modifiedList, 1000);
                    }
                }
            }
            catch
            {
                // The rethrow keeps the original stack trace.
                throw;
            }

            // Returns the same list it received, with status, value and namespace updated in place
            // on each entry.
            return properties;
        }

        /// <summary>
        /// Retrieves the properties from their respective entities and returns the new list.
        /// The properties are collected from the global properties (for instance /Board#) and
        /// from its internal sub-objects(for instance #.codec).
        /// Note: Depending on the board in which ReloadProperties() is called, a Refresh
        /// might be executed or not. Only the Master board will execute the refresh.
        /// </summary>
        /// <param name="propertyNames">Collection of the properties to retrieve.</param>
        /// <returns>Complete list of property descriptions.</returns>
        public override List<PropertyDescription> ReloadProperties(PropertyNameList propertyNames)
        {
            // Refreshes every known object in a fixed order: inputs first, then sources, then P2P
            // connections. Each object receives the subset of names chosen for it by
            // GetSubPropertyNameList, and the results are concatenated. No lock is taken while the
            // three dictionaries are enumerated.
            List<PropertyDescription> propDescs = new List<PropertyDescription>(propertyNames.Count);
            // Owners are set before any sub-list is taken, so each name already carries the input,
            // source or connection it resolved to when the children see it.
            SetPropertyOwner(propertyNames);

            Dictionary<int, AudioInput>.Enumerator audioInputEnum = m_AudioInputsUID.GetEnumerator();
            while (audioInputEnum.MoveNext())
            {
                PropertyNameList pnList = propertyNames.GetSubPropertyNameList(audioInputEnum.Current.Value);
                List<PropertyDescription> audioInputDescs = audioInputEnum.Current.Value.Refresh(pnList);
                propDescs.AddRange(audioInputDescs);
            }

            Dictionary<int, AudioSource>.Enumerator audioSourceEnum = m_AudioSources.GetEnumerator();
            while (audioSourceEnum.MoveNext())
            {
                PropertyNameList pnList = propertyNames.GetSubPropertyNameList(audioSourceEnum.Current.Value);
                List<PropertyDescription> audioSourceDescs = audioSourceEnum.Current.Value.Refresh(pnList);
                propDescs.AddRange(audioSourceDescs);
            }

            Dictionary<int, P2PAudioInputConnection>.Enumerator p2pConnectionEnum = m_P2PAudioConnections.GetEnumerator();
            while (p2pConnectionEnum.MoveNext())
            {
                PropertyNameList pnList = propertyNames.GetSubPropertyNameList(p2pConnectionEnum.Current.Value);
                List<PropertyDescription> p2pConnectionDescs = p2pConnectionEnum.Current.Value.Refresh(pnList);
                propDescs.AddRange(p2pConnectionDescs);
            }

            return propDescs;
        }

        /// <summary>
        /// Saves the properties in the database and extracts a complete list of property descriptions.
        /// The properties are collected from the global properties (for instance /Board#) and
        /// from its internal sub-objects(for instance #.codec).
        /// </summary>
        /// <param name="propertyNames">Collection of the properties to retrieve.
        /// If the argument is null, the current configuration is saved as default (not with ion -save).
        /// </param>
        /// <returns>Complete list of property descriptions.</returns>
        public override List<PropertyDescription> SaveProperties(PropertyNameList propertyNames)
        {
            // With a null name list every object persists everything through Persist(null), and
            // the method returns null instead of an empty list.
            List<PropertyDescription> propDescs = null;

            if (propertyNames != null)
            {
                propDescs = new List<PropertyDescription>(propertyNames.Count);
                // Owners are resolved the same way as in ReloadProperties before the sub-lists are
                // taken.
                SetPropertyOwner(propertyNames);
            }

            // All persists run inside one ambient transaction. If any Persist throws, Complete is
            // never called, so the transaction is not committed, and the exception is rethrown to
            // the caller.
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
            {
                try
                {
                    Dictionary<int, AudioInput>.Enumerator audioInputEnum = m_AudioInputsUID.GetEnumerator();
                    while (audioInputEnum.MoveNext())
                    {
                        if (propertyNames != null)
                        {
                            PropertyNameList pnList = propertyNames.GetSubPropertyNameList(audioInputEnum.Current.Value);
                            List<PropertyDescription> audioInputDescs = audioInputEnum.Current.Value.Persist(pnList);
                            propDescs.AddRange(audioInputDescs);
                        }
                        else
                        {
                            audioInputEnum.Current.Value.Persist(null);
                        }
                    }

                    Dictionary<int, AudioSource>.Enumerator audioSourceEnum = m_AudioSources.GetEnumerator();
                    while (audioSourceEnum.MoveNext())
                    {
                        if (propertyNames != null)
                        {
                            PropertyNameList pnList = propertyNames.GetSubPropertyNameList(audioSourceEnum.Current.Value);
                            List<PropertyDescription> audioSourceDescs = audioSourceEnum.Current.Value.Persist(pnList);
                            propDescs.AddRange(audioSourceDescs);
                        }
                        else
                        {
                            audioSourceEnum.Current.Value.Persist(null);
                        }
                    }

                    Dictionary<int, P2PAudioInputConnection>.Enumerator p2pConnectionEnum = m_P2PAudioConnections.GetEnumerator();
                    while (p2pConnectionEnum.MoveNext())
                    {
                        if (propertyNames != null)
                        {
                            PropertyNameList pnList = propertyNames.GetSubPropertyNameList(p2pConnectionEnum.Current.Value);
                            List<PropertyDescription> p2pConnectionDescs = p2pConnectionEnum.Current.Value.Persist(pnList);
                            propDescs.AddRange(p2pConnectionDescs);
                        }
                        else
                        {
                            p2pConnectionEnum.Current.Value.Persist(null);
                        }
                    }

                    // Reached only after all three collections have been persisted without an
                    // exception.
                    scope.Complete();
                }
                catch
                {
                    throw;
                }
            }

            return propDescs;
        }

        /// <summary>
        /// Gets the property info based on the name and a possible alias.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="alternatePropertyName">Security name of the property.</param>
        /// <param name="instance">Instance of the property.</param>
        /// <returns>Property info.</returns>
        protected override PropertyInfo GetPropertyInfo(string propertyName, string alternatePropertyName, out object instance)
        {
            // Returns null for names that do not resolve to an input. When they do resolve, the
            // source takes precedence, then the P2P connection, then the input itself, which
            // matches the precedence in SetPropertyOwner.
            PropertyInfo propInfo = null;
            instance = null;

            try
            {
                // Split into audioinput_0, codec/util
                AudioInputObjects obj = GetAudioInputObjects(alternatePropertyName);

                // The lookup is keyed by the input; a name that only looks like a source or
                // connection but names no known input ends here with instance null.
                if (obj.AIInstance == null)
                {
                    return null;
                }

                // A source is only set when the name has at least three blocks and the second
                // starts with "codec"; see GetAudioInputObjects.
                if (obj.ASInstance != null)
                {
                    // Get property info for the audio Source

                    propInfo = obj.ASInstance.GetType().GetProperty(propertyName);
                    instance = obj.ASInstance;
                }
                else if (obj.AP2PInstance != null)
                {
                    // Get property info for the P2P connection

                    propInfo = obj.AP2PInstance.GetType().GetProperty(propertyName);
                    instance = obj.AP2PInstance;
                }
                else if (obj.AIInstance != null)
                {
                    // Get property info for the audio Input
                    propInfo = obj.AIInstance.GetType().GetProperty(propertyName);
                    instance = obj.AIInstance;
                }
            }
            catch { }

            // Exceptions during resolution are swallowed, so failures look the same as unknown
            // names: a null PropertyInfo.
            return propInfo;
        }

        /// <summary>
        ///  Get the instance names for the component name.
        /// </summary>
        /// <param name="componentName">The name of component to get instance name.</param>
        /// <returns>List of instance names.</returns>
        public override string[] GetInstanceNames(string componentName)
        {
            // For any component name other than the service's own, compared case-insensitively,
            // this returns the ToString of every input in m_AudioInputs enumeration order. For the
            // service's own name it returns null rather than an empty array. No lock is taken.
            Dictionary<string, AudioInput>.Enumerator audioInputEnum = m_AudioInputs.GetEnumerator();

            string[] instNames = null;
            int index = 0;

            // Only return instances for components that are not the service itself
            if (string.Compare(componentName, "audioinputmanager", true) != 0)
            {
                // The array is sized from Count before enumeration; no lock is taken while the
                // dictionary is read.
                instNames = new string[m_AudioInputs.Count];
                while (audioInputEnum.MoveNext())
                {
                    instNames[index] = audioInputEnum.Current.Value.ToString();
                    index++;
                }
            }
            return instNames;
        }

        /// <summary>
        /// Exports the database contents.
        /// </summary>
        /// <param name="writer">Export stream.</param>
        /// <param name="memory">Indicator to output only memory related items.</param>
        public override void ExportConfiguration(StreamWriter writer, bool memory)
        {
            // Exports the service configuration first when it exists. Then, for each of the three
            // collections, it exports every element when memory is true and only the first element
            // enumerated when memory is false.
            m_Configuration?.Export(writer, memory);

            // An empty collection exports nothing, and the break below ends the loop after one
            // element when memory is false.
            Dictionary<int, AudioInput>.Enumerator audioInputEnum = m_AudioInputsUID.GetEnumerator();
            while (audioInputEnum.MoveNext())
            {
                audioInputEnum.Current.Value.Export(writer, memory);
                if (memory == false)
                {
                    break;
                }
            }

            Dictionary<int, AudioSource>.Enumerator audioSourceEnum = m_AudioSources.GetEnumerator();
            while (audioSourceEnum.MoveNext())
            {
                audioSourceEnum.Current.Value.Export(writer, memory);
                if (memory == false)
                {
                    break;
                }
            }


            Dictionary<int, P2PAudioInputConnection>.Enumerator p2pConnectionEnum = m_P2PAudioConnections.GetEnumerator();
            while (p2pConnectionEnum.MoveNext())
            {
                p2pConnectionEnum.Current.Value.Export(writer, memory);
                if (memory == false)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Validates the properties coherence.
        /// </summary>
        /// <returns>True on success.</returns>
        public override bool Validate()
        {
            // Always reports success; per-input checks are done in PreValidateProperties during
            // SetProperties.
            return true;
        }

        /// <summary>
        /// Check if the AudioInput is available or not
        /// </summary>
        /// <param name="audioInput">identefier of the audio input interface</param>
        /// <returns>true if the audio input is available</returns>
        public bool IsAudioInputValid(string audioInput)
        {
            // True only when the name resolves to an input. Any exception raised during parsing is
            // treated as invalid, and a name without an underscore, such as "audioinput", returns
            // false.
            try
            {
                if (GetAudioInputObjects(audioInput).AIInstance != null)
                {
                    return true;
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Sets the stream state of an audio input interface while taking into account
        /// the VC1 stream state too
        /// </summary>
        /// <param name="audioInput">identefier of the audio input interface</param>
        public void RequestStream(string audioInput)
        {
            // Passes 1 as the StreamRequest value for the first source of the input.
            SetStreamState(audioInput, 1);
        }

        /// <summary>
        /// Resets the stream state of an audio input interface while taking into account
        /// the VC1 stream state too
        /// </summary>
        /// <param name="audioInput">identefier of the audio input interface</param>
        public void ReleaseStream(string audioInput)
        {
            // Passes 0 as the StreamRequest value; UpdateP2PConnections calls this when a
            // connection update returns a negative result.
            SetStreamState(audioInput, 0);
        }

        /// <summary>
        /// Sets the recording state of an video input interface while taking into account
        /// the VC1 stream state too
        /// </summary>
        /// <param name="audioInput">identefier of the audio input interface</param>
        /// <param name="state">requested state</param>
        private void SetStreamState(string audioInput, uint state)
        {
            // An unresolvable name is logged and thrown as VideoInputException, the same type used
            // below, so callers catch one exception type for both failures.
            if (!IsAudioInputValid(audioInput))
            {
                m_Logger.Log(TraceModule.ErrorMedia, TraceLevel.Info, "AudioInputManagerService::SetStreamState: IsAudioInputValid failed");
                throw new VideoInputException();
            }

            AudioInputObjects obj = GetAudioInputObjects(audioInput);

            if (obj.AIInstance != null)
            {
                // Only the first source of the input receives the request. An empty source list,
                // or a first element that is not an AudioSource, throws inside the try and is
                // turned into VideoInputException after a log entry.
                List<IAudioSource> sources = obj.AIInstance.AudioSourceList;

                try
                {
                    (sources[0] as AudioSource).PushConfigToDestination("StreamRequest", state);
                }
                catch (Exception)
                {
                    m_Logger.Log(TraceModule.TraceMedia, TraceLevel.Info, "Error while {0} audio on input {1}", ((state == 1) ? "enabling" : "disabling"), audioInput);
                    throw new VideoInputException();
                }
            }
        }

        /// <summary>
        /// Returns an instance of the audioInput requested.
        /// </summary>
        /// <param name="name">The name of the instance 'audioInput_#' Eg audioInput_0.</param>
        /// <returns>Instance of the audioInput with the corresponding ID.</returns>
        public IAudioInput GetAudioInput(string name)
        {
            // Returns null for unknown names. A null name throws from the StartsWith call in
            // GetAudioInputObjects.
            return GetAudioInputObjects(name).AIInstance;
        }

        /// <summary>
        /// Called when a board is starting.
        /// </summary>
        /// <param name="sender">Object that fired the event.</param>
        /// <param name="topicName">Name of the topic.</param>
        /// <param name="e">Event arguments.</param>
        [EventSubscriber("System/BoardStarted")]
        public void OnCpuStart(object sender, string topicName, EventArgs e)
        {
            // Profiling wraps the handler, but the early return for high board ids leaves without
            // calling Stop.
            ProfilerHelper.Start("OnCpuStart", "AudioInputManagerService");

            EventManagerArgs args = (EventManagerArgs)e;
            IonLogger.GetInstance().Log(TraceModule.TraceMedia, TraceLevel.Info, "Board {0} started.", 
                args[EventArgsNames.BoardId]);

            // isNew selects between building inputs, sources and connections from the database and
            // reusing the objects already held so their configuration is pushed to the backend
            // again.
            bool isNew = Convert.ToBoolean(args[EventArgsNames.IsNew]);
            BoardInfoBoard boardId = (BoardInfoBoard)Convert.ToInt32(args[EventArgsNames.BoardId]);

            // Board ids of 100 or more are not handled by this service.
            if ((int)boardId >= 100)
            {
                return;
            }

            // SetupAudio may return early, for example when the decoder device is missing, and the
            // instances event below is still fired for new boards.
            SetupAudio(boardId, isNew);

            if (isNew)
            {
                // Notify the system that an instance was updated.
                // This will generate a request for authentication info.
                args = new EventManagerArgs("AudioInputManagerService");
                // The InstancesUpdated event is fired only for new boards, since a rebooted board
                // keeps the same instances.
                EventManager.GetInstance().Fire(this, "System/InstancesUpdated", args);
            }

            ProfilerHelper.Stop("OnCpuStart", "AudioInputManagerService");
        }

        /// <summary>
        /// Called when a board is about to stop running.
        /// </summary>
        /// <param name="sender">Object that fired the event.</param>
        /// <param name="topicName">Name of the topic.</param>
        /// <param name="e">Event arguments.</param>
        [EventSubscriber("System/BoardStopped")]
        public void OnCpuStop(object sender, string topicName, EventArgs e)
        {
            // OnCpuStop does not filter board ids, unlike OnCpuStart, and fires InstancesUpdated
            // every time.
            EventManagerArgs args = (EventManagerArgs)e;
            IonLogger.GetInstance().Log(TraceModule.TraceMedia, TraceLevel.Info, "Board {0} stopped.", 
                        args[EventArgsNames.BoardId]);

            // The raw event value is passed as object and unboxed to BoardInfoBoard in
            // RemoveAudio. This only works when the boxed value is that enum or its underlying
            // integer type; a boxed string throws InvalidCastException.
            RemoveAudio(args[EventArgsNames.BoardId]);

            // Notify the system that an instance was updated.
            // This will generate a request for authentication info.
            args = new EventManagerArgs("AudioInputManagerService");
            EventManager.GetInstance().Fire(this, "System/InstancesUpdated", args);
        }

        /// <summary>
        /// Executed when the PlugNPlayChangeAudio event is received
        /// </summary>
        /// <param name="sender">The originator of the event.</param>
        /// <param name="topicName">Non-resource sensitive event name.</param>
        /// <param name="e">Event arguments.</param>
        [EventSubscriber("VideoInput/PlugNPlayChangeAudio")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Functional")]
        public void OnPlugNPlayAudioChange(object sender, string topicName, EventArgs e)
        {
            // Data must hold a byte array, and the board id is taken from the second '_' segment
            // of the event source. A source ending in "_2", for example, gives board 2, and
            // short.Parse throws if that segment is not a number.
            EventManagerArgs args = (EventManagerArgs)e;
            byte[] eepromData = (byte[])args.Args[EventArgsNames.Data];

            int dataLen = eepromData.Length;

            int index = 0;
            int boardId = short.Parse(Convert.ToString(args.Source).Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[1]);

            // Acts only for one board type on Slave1 combined with one product id. That check is
            // made on Slave1 whatever board the event came from, and every other combination
            // ignores the event silently.
            BoardInfoBoardType boardtype = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Slave1);
            BoardInfoProductId prod = BoardInfoWrapper.GetProductId();
            if ((boardtype == BoardInfoBoardType.IqF4) && (prod == BoardInfoProductId.ProductObdeno))
            {
                // Exactly ten bytes are expected; any other size is logged and dropped without
                // touching the caches.
                if (dataLen != 10)
                {
                    m_Logger.Log(TraceModule.ErrorMedia, TraceLevel.Info, "Invalid VideoInput_PlugNPlayChangeAudio data size {0}", dataLen);
                    return;
                }

                int freqOut = 0;
                bool isCodingOk = false;

                // The ten bytes are read in order into named locals. Only the bytes at index 2, 5
                // and 6 drive decisions; the others appear only in the two log lines.
                uint ver = eepromData[index++];
                uint typ = eepromData[index++];
                uint chst1_4 = eepromData[index++];
                uint chst15_18 = eepromData[index++];
                uint chst23_26 = eepromData[index++];
                uint chst27_30 = eepromData[index++];
                uint chst31_34 = eepromData[index++];
                uint chst35_38 = eepromData[index++];
                uint chst39_42 = eepromData[index++];
                uint chst43_46 = eepromData[index];

                m_Logger.Log(TraceModule.TraceMedia, TraceLevel.Info,
                    "New HDMI Audio ver {0:X2} {1:X2} {2:X2} {3:X2} {4:X2}", ver, typ, chst1_4, chst15_18, chst23_26);
                m_Logger.Log(TraceModule.TraceMedia, TraceLevel.Info,
                "\t {0:X2} {1:X2} {2:X2} {3:X2} {4:X2}", chst27_30, chst31_34, chst35_38, chst39_42, chst43_46);

                // Takes bits 2 to 4 of the byte at index 6. When they are nonzero the second table
                // applies, so 0x0C gives (0x0C >> 2) & 7 = 3, which maps to 48000. When they are
                // zero the low nibble of the byte at index 2 selects from the first table instead,
                // so 0x02 also gives 48000.
                int samplFreq = (int)((chst31_34 >> (2)) & 7);

                if (samplFreq == 0)
                {
                    // Codes missing from the first table, such as 1, only log and leave freqOut at
                    // 0.
                    samplFreq = (int)chst1_4 & 0x0F;
                    switch (samplFreq)
                    {
                        case 3:
                            freqOut = 32000;
                            break;
                        case 0:
                            freqOut = 44100;
                            break;
                        case 8:
                            freqOut = 88200;
                            break;
                        case 12:
                            freqOut = 176400;
                            break;
                        case 2:
                            freqOut = 48000;
                            break;
                        case 10:
                            freqOut = 96000;
                            break;
                        case 14:
                            freqOut = 192000;
                            break;
                        default:
                            m_Logger.Log(TraceModule.TraceMedia, TraceLevel.Info, "Unknown samplig frequency 1 {0}", chst1_4);
                            break;
                    }
                }
                else
                {
                    // Every value from 1 to 7 is mapped, so the default branch below only logs
                    // when the field reads 0 here.
                    switch (samplFreq)
                    {
                        case 1:
                            freqOut = 32000;
                            break;
                        case 2:
                            freqOut = 44100;
                            break;
                        case 3:
                            freqOut = 48000;
                            break;
                        case 4:
                            freqOut = 88200;
                            break;
                        case 5:
                            freqOut = 96000;
                            break;
                        case 6:
                            freqOut = 176400;
                            break;
                        case 7:
                            freqOut = 192000;
                            break;
                        default:
                            m_Logger.Log(TraceModule.TraceMedia, TraceLevel.Info, "Unknown samplig frequency 2 {0}", chst31_34);
                            break;
                    }
                }

                // Takes bits 3 to 7 of the byte at index 5. Values 0 and 1 are accepted, so 0x08
                // gives 1, which is ok, while 0x10 gives 2 and is logged as unsupported.
                uint codingType = ((chst27_30 >> (3)) & (0x1F));
                if ((codingType == 0)
                        || (codingType == 1))
                {
                    isCodingOk = true;
                }
                else
                {
                    m_Logger.Log(TraceModule.TraceMedia, TraceLevel.Info, "Unsupported Coding {0}", chst27_30);
                }

                // The frequency is updated only when it was recognized, so an unknown code keeps
                // the previously cached frequency for the board.
                if (freqOut != 0)
                {
                    UpdateHdmiFrequency(boardId, freqOut);
                }

                // Coding is written on every valid event, so an unsupported coding clears
                // HdmiCodingOk on every input of the board.
                UpdateHdmiCoding(boardId, isCodingOk);
            }
        }


        /// <summary>
        /// Executed when the Hdmi lock status has changed
        /// </summary>
        /// <param name="sender">The originator of the event.</param>
        /// <param name="topicName">Non-resource sensitive event name.</param>
        /// <param name="e">Event arguments.</param>
        [EventSubscriber("VideoInput/HdmiLock")]
        public void OnHdmiLock(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = (EventManagerArgs)e;

            // The board id is the second ':' segment of the source, so a source ending in ":3"
            // gives 3. State "lock" in any letter case means locked, and any other state string
            // means unlocked.
            int boardId = int.Parse(Convert.ToString(args.Source).Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries)[1]);
            bool lockStatus = false;

            if (string.Compare(Convert.ToString(args[EventArgsNames.State]), "lock", true) == 0)
            {
                lockStatus = true;
            }
            UpdateHdmiLock(boardId, lockStatus);
        }

        /// <summary>
        /// Called upoon reception of audio input HDMI state change
        /// </summary>
        /// <param name="sender">The originator of the event.</param>
        /// <param name="topicName">Non-resource sensitive event name.</param>
        /// <param name="e">Event arguments.</param>
        [EventSubscriber("AudioInput/HdmiState")]
        public void OnHdmiState(object sender, string topicName, EventArgs e)
        {
            // Forwards the event unchanged through the base service, using the sender's ToString
            // as the source name.
            RaiseOnEventFired(sender.ToString(), topicName, e);
        }

        /// <summary>
        /// Called when an GPIO pin state has changed.
        /// </summary>
        /// <param name="sender">Object that fired the event.</param>
        /// <param name="topicName">Name of the topic.</param>
        /// <param name="e">Event arguments.</param>
        [EventSubscriber("InputPin/StateChange")]
        public void OnInputStateChanged(object sender, string topicName, EventArgs e)
        {
            // Every input whose PttIo equals the event source, compared case-sensitively, receives
            // the new pin state as a string. More than one input can match the same pin.
            EventManagerArgs args = (EventManagerArgs)e;

            lock (m_LockObject)
            {
                // The keys are copied, and the dictionary is read under m_LockObject, which
                // RemoveAudioInput also takes.
                List<int> keys = new List<int>(m_AudioInputsUID.Keys);
                foreach (int i in keys)
                {
                    AudioInput input = m_AudioInputsUID[i];
                    if (string.Compare(input.PttIo, args.Source) == 0)
                    {
                        input.UpdateInputPinState(Convert.ToString(args[EventArgsNames.State]));
                    }
                }
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Retrieve the list of AudioInput
        /// </summary>
        public List<AudioInput> AudioInputList
        {
            // Returns a new list filled under the lock, so callers can iterate it while inputs are
            // added or removed; the AudioInput objects themselves are shared, not copied.
            get
            {
                List<AudioInput> audioInputs = new List<AudioInput>();

                lock (m_LockObject)
                {
                    Dictionary<int, AudioInput>.Enumerator audioInputEnum = m_AudioInputsUID.GetEnumerator();
                    while (audioInputEnum.MoveNext())
                    {
                        audioInputs.Add(audioInputEnum.Current.Value);
                    }
                }

                return audioInputs;
            }
        }

        /// <summary>
        /// Gets the number of Audio Inputs.
        /// </summary>
        [Property(ComponentAttributeName = "#.count", IsPublic = false, ReadAccess = 4, 
            HttpServiceName = "media", ServiceName = "AudioInputManagerService", IsExportable = false)]
        public int Count
        {
            // Counts the enabled inputs on the caller's board, taken from the "tid" binding in the
            // call context, and falls back to board 0 without a binding. Two enabled inputs on
            // board 1, read from a board-1 binding, give 2. The dictionary is read without the
            // lock.
            get 
            {
                int count = 0;
                int boardId = 0;

                if (AltetixCallContext.GetInstance()["tid"] != null)
                {
                    boardId = ((IListenerBindingInfo)AltetixCallContext.GetInstance()["tid"]).BoardId;
                }

                foreach (IAudioInput li in m_AudioInputsUID.Values)
                {
                    if (li.BoardId == boardId && li.Enabled)
                    {
                        count++;
                    }
                }

                return count; 
            }
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Called to force the codec type encoding of an audioinput multiple sources
        /// </summary>
        /// <param name="enable">true if encoding type has to be enforce, false otherwinse</param>
        /// <param name="codecType">the forced codec type</param>
        public void ForceCodecTypeOnAllInputs(bool enable, AudioCodecType codecType)
        {
            // Iterates the snapshot from AudioInputList, so the lock is not held while each input
            // changes its codec.
            foreach (AudioInput input in AudioInputList)
            {
                input.ForceCodecType(enable, codecType);
            }
        }

        /// <summary>
        /// Sort the list of properties into a dictionary of 
        /// audio inputs, and their corresponding property lists
        /// to be validated and set.
        /// </summary>
        /// <param name="properties">List of properties.</param>
        /// <returns>Dictionary of sorted lists according to instance.</returns>
        private SortedPropList SortProperties(List<PropertyDescription> properties)
        {
            // Builds a two-level map from input Id to instance name to AudioInputObjects. The
            // first parsed object for an instance name becomes the accumulator for all later
            // descriptions with that name; later parse results only contribute their description.
            SortedPropList sortedList = new SortedPropList();
            foreach (PropertyDescription pd in properties)
            {
                AudioInputObjects obj = GetAudioInputObjects(pd.AlternateName);

                // Names that do not resolve to an input are dropped here and never reach
                // ValidateProperties.
                if (obj.AIInstance == null)
                {
                    continue;
                }

                Dictionary<string, MediaObjects> componentList;
                if (!sortedList.ContainsKey(obj.AIInstance.Id))
                {
                    componentList = new Dictionary<string, MediaObjects>();
                    sortedList[obj.AIInstance.Id] = componentList;
                }
                else
                {
                    componentList = sortedList[obj.AIInstance.Id];
                }

                AudioInputObjects item;
                if (componentList.ContainsKey(obj.InstanceName))
                {
                    // Found an item, add it to the list
                    item = componentList[obj.InstanceName] as AudioInputObjects;
                }
                else
                {
                    // Item not found
                    item = obj;
                    // The parsed object is reused as the accumulator, which keeps its resolved
                    // source or connection references.
                    componentList[obj.InstanceName] = item;
                }

                // Add the pdList to the item
                item.AddPropDesc(pd);
            }

            return sortedList;
        }

        /// <summary>
        /// Prevalidate the properties.
        /// </summary>
        /// <param name="properties">Sorted list of properties.</param>
        private void PreValidateProperties(SortedPropList properties)
        {
            // Each instance group is validated by the input that owns it, so an input sees the
            // source and connection properties addressed through its own name.
            foreach (var id in properties.Keys)
            {
                foreach (AudioInputObjects obj in properties[id].Values.Cast<AudioInputObjects>())
                {
                    obj.AIInstance.ValidateProperties(obj);
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns an instance of the AudioInput indexed by the unique id
        /// </summary>
        /// <param name="id">the unique id.</param>
        /// <returns>The AudioInput instance.</returns>
        internal AudioInput GetAudioInput(int id)
        {
            // The dictionary indexer throws KeyNotFoundException for an unknown id instead of
            // returning null.
            return m_AudioInputsUID[id];
        }

        /// <summary>
        /// Configures and starts the audio input and audio source for a new cpu.
        /// </summary>
        /// <param name="boardId">Board id of the new cpu.</param>
        /// <param name="isNew">Was the cpu inserted or rebooted?</param>
        private void SetupAudio(BoardInfoBoard boardId, bool isNew)
        {
            // The input count is forced to 1 in the emulator and is used here only in the decoder
            // check. New boards get inputs, sources and, when the feature is enabled, P2P
            // connections. Each input of the board is then created in the backend in SPLIT mode
            // and its configuration is pushed. Inputs are started and P2P connections updated only
            // when every creation succeeded.
            bool success = true;

            BoardInfoBoardFamily family = BoardInfoWrapper.GetBoardFamily(boardId);
            BoardInfoBoardCpuInfo cpuInfo;
            cpuInfo.BoardId = boardId;
            cpuInfo.CpuId = BoardInfoCpu.All;
            int inputCount;
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                inputCount = 1;
            }
            else
            {
                inputCount = (int)BoardInfoWrapper.GetAudioInputCount(cpuInfo);
            }

            // Only discoFamily has a separate decoder device to check for
            if (family == BoardInfoBoardFamily.DiscoFamily && inputCount > 0 && !ConfigurationSettings.GetInstance().IsEmulator && !File.Exists("/dev/Max9867"))
            {
                // A board of that family that has inputs but no decoder device node marks the
                // service degraded and returns before creating or configuring anything for the
                // board.
                m_Logger.Log(TraceModule.TraceMedia, TraceLevel.Error, "AudioInputManagerService: Decoder not detected");
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.degraded;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                return;
            }

            if (isNew)
            {
                // The order matters: CreateAudioSource and CreateP2PAudioConnection enumerate the
                // inputs already registered for the board, so inputs must exist first.
                CreateAudioInput(boardId);
                CreateAudioSource(boardId);
                if (ProductManager.GetInstance().IsFeatureSupported("audio.encoder.p2p") == true)
                {
                    CreateP2PAudioConnection(boardId);
                }
            }

            Dictionary<int, AudioInput>.Enumerator iter = m_AudioInputsUID.GetEnumerator();
            while (iter.MoveNext())
            {
                AudioInput input = iter.Current.Value;
                if (input.BoardId == (int)boardId)
                {
                    MediaProviderRpcAudioInputCreationMode inputCreationMode = MediaProviderRpcAudioInputCreationMode.SPLIT;

                    // A nonzero result means creation failed. The board is rebooted, the loop
                    // stops, and neither start nor the P2P update runs for this board.
                    if (LibWrap.AudioInputManagerCreateInput(input.RemoteCpu.BoardId, input.RemoteCpu.CpuId, input.BoardInput, inputCreationMode) != 0)
                    {
                        CpuManager.GetInstance().RebootBoard((int)input.RemoteCpu.BoardId, RebootInfo.AudioInputOutputError);

                        IonLogger.GetInstance().Log(TraceModule.TraceMedia, TraceLevel.Error, "Creation of audio input {0} on board:cpu {1}:{2} failed, Board rebooted",
                            input.BoardInput, input.RemoteCpu.BoardId, input.RemoteCpu.CpuId);

                        success = false;
                        break;
                    }

                    // Created is set before the push, and UpdateHdmiFrequency pushes BusFrequency
                    // only to inputs marked created.
                    input.Created = true;
                    input.CurrentEncodedingCodec = input.Codec;
                    try
                    {
                        // Push failures for the input and its sources are only logged, so one bad
                        // property does not stop the board from starting.
                        input.SetConfigToDestination(null);
                    }
                    catch (Exception ex)
                    {
                        IonLogger.GetInstance().Log(TraceModule.ErrorMedia, ex);
                    }

                    foreach (AudioSource source in input.AudioSourceList.Cast<AudioSource>())
                    {
                        try
                        {
                            source.SetConfigToDestination(null);
                        }
                        catch (Exception ex)
                        {
                            IonLogger.GetInstance().Log(TraceModule.ErrorMedia, ex);
                        }
                    }
                }
            }

            if (success)
            {
                iter = m_AudioInputsUID.GetEnumerator();
                while (iter.MoveNext())
                {
                    AudioInput input = iter.Current.Value;
                    if (input.BoardId == (int)boardId)
                    {
                        // Inputs are started only after every input of the board has been created
                        // and configured.
                        LibWrap.AudioInputManagerStartInput(input.RemoteCpu.BoardId, input.RemoteCpu.CpuId, input.BoardInput);
                    }
                }

                // Connections of this board are updated with the Update reason, which can request
                // or release streams depending on what the connection manager returns.
                UpdateP2PConnections(boardId, P2PUpdateReason.Update);
            }
        }

        /// <summary>
        /// Removes any audio configuration from the main audio input service.
        /// </summary>
        /// <param name="context">Context sent by the calling thread.</param>
        private void RemoveAudio(object context)
        {
            // P2P connections are shut down before the inputs are removed. ReleaseStream resolves
            // the input by name, which fails once the input is gone from m_AudioInputs.
            BoardInfoBoard boardId = (BoardInfoBoard)context;
            
            // With BoardInfoBoard.All every connection is updated, whatever board it belongs to.
            UpdateP2PConnections(boardId, P2PUpdateReason.Shutdown);
           
            RemoveAudioInput(boardId);
        }

        #region P2P methods

        /// <summary>
        /// Updates the p2p connections
        /// </summary>
        /// <param name="boardId">The board ID for the update process</param>
        /// <param name="reason">The reason for sending p2p updates.</param>
        public void UpdateP2PConnections(BoardInfoBoard boardId, P2PUpdateReason reason)
        {
            // For each connection of the board, or every connection when All is given, a positive
            // result from the connection manager requests a stream and adds a streamer to the LED
            // manager. A negative result releases the stream and removes the streamer, and zero
            // changes nothing. Request failures propagate to the caller, while release failures
            // are only logged. No lock is taken.
            IP2PConnectionManager connMgr = P2PConnectionManager.GetInstance();

            ILedManager ledMgr = LedManager.GetInstance();

            foreach (P2PAudioInputConnection connection in m_P2PAudioConnections.Values)
            {
                // Update connection only if needed            
                if ((connection.AudioInput.BoardId == (int)boardId) || (boardId == BoardInfoBoard.All))
                {
                    int ret = connMgr.UpdateMediaInputConnection(connection, reason);
                    if (ret > 0)
                    {
                        RequestStream(connection.AudioInput.ToString());
                        ledMgr.AddStreamer();
                    }
                    else if (ret < 0)
                    {
                        try
                        {
                            ReleaseStream(connection.AudioInput.ToString());
                            ledMgr.RemoveStreamer();
                        }
                        catch (Exception e)
                        {
                            m_Logger.Log(TraceModule.TraceMedia, TraceLevel.Error, "ReleaseStream Exception: {0}", e.Message);
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns the appropriate properties depending on the amount of audio sources.
        /// </summary>
        /// <param name="alternatePropertyName">Property to extract from.</param>
        /// <returns>The appropriate properties.</returns>
        private AudioInputObjects GetAudioInputObjects(string alternatePropertyName)
        {
            // Parses names such as "/audioinput_1:2/codec/x": the leading '/' is removed, the
            // string is split on '/', giving "audioinput_1:2", "codec", "x", the part after '_'
            // gives "1:2", and the codec block selects the input's source. A dotted name like
            // "audioinput_0.codec.y" is split on '.' and, lacking a ':', resolves to key "0:0".
            // With fewer than three blocks, "audioinput_0/codec" addresses the input itself.
            AudioInputObjects objects = new AudioInputObjects();
            //Remove the first '/' if it's the first character
            if (alternatePropertyName.StartsWith("/"))
            {
                alternatePropertyName = alternatePropertyName.Remove(0,1);
            }

            // Split into blocks
            string[] blocks;
            // A '/' at index 0, which can remain when the name started with "//", does not count,
            // so such names are split on '.' instead.
            if (alternatePropertyName.IndexOf('/') > 0)
            {
                blocks = alternatePropertyName.Split(new char[] { '/' });
            }
            else
            {
                blocks = alternatePropertyName.Split(new char[] { '.' });
            }

            // Split second block to board / instance
            string[] instances = blocks[0].Split(new char[] { '_' });

            // Split never returns null, so this returns early for names without an underscore in
            // the first block.
            if (instances == null || instances.Length <= 1)
            {
                return objects;
            }

            string[] instanceData;
            // If it has a subinstance
            if (instances[1].Contains(":"))
            {
                instanceData = instances[1].Split(new char[] { ':' });
            }
            else
            {
                // A missing sub-instance defaults to "0", so "audioinput_3" resolves to the same
                // key as "audioinput_3:0".
                instanceData = new string[] { instances[1], "0" };
            }

            // Gets the instance name
            string instanceId = instanceData[0] + ":" + instanceData[1];

            // Gets the board audioinput
            if (!m_AudioInputs.ContainsKey(instanceId))
            {
                return objects;
            }
            // The lookup key must equal the input's AudioInputId, the key under which
            // CreateAudioInput stores it.
            objects.AIInstance = m_AudioInputs[instanceId];

            if (objects.AIInstance == null)
            {
                return objects;
            }

            // Checks if it is a source or a codec
            if (blocks.Length >= 3)
            {
                // Block matching is a case-sensitive prefix test on the second block only; the
                // third block has to exist but is not inspected.
                if (blocks[1].StartsWith("codec"))
                {
                    objects.ASInstance = m_AudioInputs[instanceId].GetAudioSource();
                }
                else if (blocks[1].StartsWith("p2pconnection"))
                {
                    // The whole second block is passed through, so the input chooses which of its
                    // connections it names.
                    objects.AP2PInstance = m_AudioInputs[instanceId].GetP2PConnection(blocks[1]);
                }
            }

            return objects;
        }

        /// <summary>
        /// Sets the property owner of the given property name list.
        /// </summary>
        /// <param name="propertyNames">The property name list.</param>
        private void SetPropertyOwner(PropertyNameList propertyNames)
        {
            // Each name's owner becomes its source, else its P2P connection, else its input, which
            // is null for names that do not resolve.
            IEnumerator<PropertyName> iter = propertyNames.GetEnumerator();
            while (iter.MoveNext())
            {
                AudioInputObjects obj = GetAudioInputObjects(iter.Current.AlternateName);
                if (obj.ASInstance != null)
                {
                    iter.Current.Owner = obj.ASInstance;
                }
                else if (obj.AP2PInstance != null)
                {
                    iter.Current.Owner = obj.AP2PInstance;
                }
                else
                {
                    iter.Current.Owner = obj.AIInstance;
                }
            }
        }

        /// <summary>
        /// Called when a system streaming config change event is received
        /// </summary>
        /// <param name="sender">The originator of the event.</param>
        /// <param name="topicName">Non-resource sensitive event name.</param>
        /// <param name="e">Event arguments.</param>
        [EventSubscriber("System/StreamingConfigurationChanged")]
        public void OnStreamingConfigurationChanged(object sender, string topicName, EventArgs e)
        {
            // Under m_LockObject, every source receives the new system values whose keys appear in
            // the event. The multicast addresses and port change only for sources with
            // MulticastAuto, while TTL changes for all of them. A per-source event is fired for
            // every source, possibly with no arguments. MTU or TTL changes are then copied to
            // every P2P connection before all of them are restarted.
            EventManagerArgs args = e as EventManagerArgs;
            SystemService systemService = m_SvcMgr.GetService("SystemService") as SystemService;

            lock (m_LockObject)
            {
                foreach (KeyValuePair<int, AudioInput> pair in m_AudioInputsUID)
                {
                    foreach (AudioSource source in pair.Value.AudioSourceList.Cast<AudioSource>())
                    {
                        EventManagerArgs argsAudioSource = new EventManagerArgs(source.FullName);

                        if (source.MulticastAuto)
                        {
                            if (args.Args.ContainsKey("MulticastStartIPAddress"))
                            {
                                // The value sent in the event is read back from the source after
                                // the update, so listeners see what the source actually holds.
                                source.DirectConfigurationUpdate("MulticastIPAddress", systemService.GetMulticastIPAddress());
                                argsAudioSource.Args["MulticastIPAddress"] = source.MulticastIPAddress;
                            }

                            if (args.Args.ContainsKey("MulticastIPv6Scope"))
                            {
                                // The IPv6 address is derived from the source's StreamId, while
                                // the IPv4 address comes from the system service without any
                                // per-source argument.
                                source.DirectConfigurationUpdate("MulticastIPv6Address", systemService.GetMulticastIPv6Address(source.StreamId));
                                argsAudioSource.Args["MulticastIPv6Address"] = source.MulticastIPv6Address;
                            }

                            if (args.Args.ContainsKey("MulticastStartPort") || args.Args.ContainsKey("MulticastEndPort"))
                            {
                                // The source refreshes its own port when either end of the
                                // multicast port range is present in the event.
                                source.RefreshMulticastPort();
                                argsAudioSource.Args["MulticastPort"] = source.MulticastPort;
                            }
                        }

                        if (args.Args.ContainsKey("MulticastTTL"))
                        {
                            source.MulticastTTL = systemService.MulticastTTL;
                            argsAudioSource.Args["MulticastTTL"] = source.MulticastTTL;
                        }

                        EventManager.GetInstance().Fire(source, "AudioInput/AudioSource/StreamingConfigurationChanged", argsAudioSource);
                    }
                }

                // MTU and TTL come from the system service rather than from the event, and the
                // full restart runs while m_LockObject is still held.
                if (args.Args.ContainsKey("StreamingMtu") || args.Args.ContainsKey("MulticastTTL"))
                {
                    foreach (P2PAudioInputConnection input in m_P2PAudioConnections.Values)
                    {
                        input.Mtu = systemService.StreamingMtu;
                        input.Ttl = (uint)systemService.MulticastTTL;
                    }

                    UpdateP2PConnections(BoardInfoBoard.All, P2PUpdateReason.FullRestart);
                }
            }
        }

        /// <summary>
        /// Updates the frequency of a HDMI audio input on a given board
        /// </summary>
        /// <param name="boardId">The board ID for the frequency update</param>
        /// <param name="Frequency">The frequency to to set</param>
        private void UpdateHdmiFrequency(int boardId, int Frequency)
        {
            // The cache is written first, so inputs created later for this board pick the
            // frequency up in CreateAudioInput. Only inputs already created in the backend get the
            // immediate BusFrequency push; the rest receive it with their full configuration in
            // SetupAudio.
            m_BusFrequencies[boardId] = Frequency;

            foreach (AudioInput audio in AudioInputList)
            {
                if (audio.BoardId == boardId)
                {
                    audio.BusFrequency = Frequency;

                    if (audio.Created)
                    {
                        audio.SetConfigToDestination(new PropertyNameList(new[] { "BusFrequency" }));
                    }
                }
            }
        }

        /// <summary>
        /// Updates the coding state of a HDMI audio input on the given board
        /// </summary>
        /// <param name="boardId">The board ID for the update</param>
        /// <param name="CodingOk">Is the coding ok?</param>
        private void UpdateHdmiCoding(int boardId, bool CodingOk)
        {
            // The coding flag is cached for inputs created later and copied onto the existing
            // inputs of the board without any push to the backend.
            m_HdmiCoding[boardId] = CodingOk;

            foreach (AudioInput audio in AudioInputList)
            {
                if (audio.BoardId == boardId)
                {
                    audio.HdmiCodingOk = CodingOk;
                }
            }
        }

        /// <summary>
        /// Updates the status of the HDMI lock on the given bord.
        /// </summary>
        /// <param name="boardId">The board ID for the update</param>
        /// <param name="Lock">The status of the lock</param>
        private void UpdateHdmiLock(int boardId, bool Lock)
        {
            // The lock state is cached and copied the same way as the coding flag, again without
            // any push.
            m_HdmiLock[boardId] = Lock;

            foreach (AudioInput audio in AudioInputList)
            {
                if (audio.BoardId == boardId)
                {
                    audio.HdmiLock = Lock;
                }
            }
        }

        /// <summary>
        /// Removes all AudioInput referances from the service data and disposes.
        /// </summary>
        /// <param name="boardId">Id of the board to remove.</param>
        private void RemoveAudioInput(BoardInfoBoard boardId)
        {
            // Under m_LockObject, the keys are copied first because entries are removed while the
            // loop runs. Each matching input is removed from both maps, its sources are removed,
            // shut down and disposed, its connections are disposed and dropped, and finally the
            // input itself is disposed.
            lock (m_LockObject)
            {
                int[] keysCopy = new int[m_AudioInputsUID.Keys.Count];
                // copy current keys to avoid for each keys modifications that might occur
                m_AudioInputsUID.Keys.CopyTo(keysCopy, 0);
                foreach (var unKey in keysCopy)
                {
                    var input = m_AudioInputsUID[unKey];

                    // if its the right board, or we want all to be removed (should be at shutdown only)
                    if ((input.BoardId == (int)boardId) || (boardId == BoardInfoBoard.All))
                    {
                        // remove the input
                        m_AudioInputsUID.Remove(unKey);
                        // m_AudioInputs is keyed by AudioInputId, the string key used by name
                        // lookups.
                        m_AudioInputs.Remove(input.AudioInputId);

                        // Remove and dispose all sources
                        foreach (AudioSource source in input.AudioSourceList.Cast<AudioSource>())
                        {
                            // Each source is removed from m_AudioSources before Shutdown, so it is
                            // no longer reachable through ReloadProperties or SaveProperties even
                            // if Shutdown throws.
                            m_AudioSources.Remove(source.Id);
                            source.Shutdown();
                            (source as IDisposable)?.Dispose();
                        }

                        // Matching connection ids are collected during enumeration and removed
                        // afterwards, so m_P2PAudioConnections is not modified while it is being
                        // enumerated.
                        List<int> connectionList = new List<int>();

                        // Remove and dispose all p2p connections
                        foreach (var connection in m_P2PAudioConnections.Values)
                        {
                            // Connections are matched by AudioInputId of the input they were built
                            // for.
                            if (connection.AudioInput.AudioInputId == input.AudioInputId)
                            {
                                connectionList.Add(connection.UniqueId);
                                (connection as IDisposable)?.Dispose();
                            }
                        }

                        if (connectionList.Count > 0)
                        {
                            foreach (var connectionId in connectionList)
                            {
                                m_P2PAudioConnections.Remove(connectionId);
                            }
                            connectionList.Clear();
                        }

                        (input as IDisposable)?.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Create an Audio Input and add it to the service's inputs list.
        /// </summary>
        /// <param name="BoardId">boardId The job board ID.</param>
        /// <returns>true on success.</returns>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Ion.Services.Media.Audio.AudioInput", Justification = "Set, we don't need the actual object")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Dummy method.")]
        private bool CreateAudioInput(BoardInfoBoard BoardId)
        {
            // Uses the stored "-1" configuration as a template for new inputs; when that template
            // is missing, the method returns false. Each board input index restores a saved record
            // if one exists and otherwise builds a new input from the template. Inputs are
            // registered in both maps with any cached HDMI values, and all of this runs inside one
            // transaction.
            try
            {
                BoardInfoBoardCpuInfo cpuInfo;
                
                cpuInfo.BoardId = BoardId;
                cpuInfo.CpuId = BoardInfoCpu.All;
                int inputCount = (int)BoardInfoWrapper.GetAudioInputCount(cpuInfo);
                if (ConfigurationSettings.GetInstance().IsEmulator)
                    inputCount = 1;
                BoardInfoWrapper.GetBoardType(BoardId);
                BoardInfoWrapper.GetOemId();

                AudioInputConfiguration backupAudioInputConfiguration = (AudioInputConfiguration)Configuration.Retrieve("-1", "AudioInput", typeof(AudioInputConfiguration), true);

                // The template's BoardId is set to this board so inputs built from it belong here.
                if (backupAudioInputConfiguration != null)
                {
                    // Set config to the board
                    backupAudioInputConfiguration["BoardId"] = (int)cpuInfo.BoardId;

                    // Retrieve unique ids from database to build a list of unique insances that are not recreated
                    List<AudioInputConfiguration> backupAudioInputConfigurationList = Configuration.RetrieveList<AudioInputConfiguration>("AudioInput");

                    if (!m_UpdatedInputUniqueId)
                    {
                        // Seeds the input unique-id counter with the highest stored id, once per
                        // service lifetime. An empty list makes Enumerable.Max throw
                        // InvalidOperationException, which the outer catch turns into a false
                        // result.
                        AudioInput.UpdateMaxUniqueId(backupAudioInputConfigurationList.Max((v) => { return v.GetUniqueIdInt(); }));
                        m_UpdatedInputUniqueId = true;
                    }

                    using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        try
                        {
                            // For board 2 input 1, a saved record with a positive unique id, board
                            // 2 and input 1 is restored; without one, a new input is built from
                            // the template.
                            for (int boardInput = 0; boardInput < inputCount; boardInput++)
                            {
                                AudioInput input = null;

                                AudioInputConfiguration backupInfo = backupAudioInputConfigurationList.Where((cfg) =>
                                {
                                    return cfg.GetUniqueIdInt() > 0 && Convert.ToInt32(cfg["BoardId"]) == (int)BoardId && Convert.ToInt32(cfg["BoardInput"]) == boardInput;
                                }).FirstOrDefault();

                                if (backupInfo != null)
                                {
                                    input = new AudioInput(backupInfo);
                                }

                                if (input == null)
                                {
                                    input = new AudioInput(boardInput, backupAudioInputConfiguration);
                                }

                                if (input != null)
                                {
                                    // Cached HDMI values from events that arrived before the input
                                    // existed are applied at registration, so the new input starts
                                    // with the board's last known frequency, coding and lock.
                                    lock (m_LockObject)
                                    {
                                        // Save on the creation  sucess
                                        m_AudioInputs[input.AudioInputId] = input;
                                        m_AudioInputsUID[input.Id] = input;
                                        
                                        int freq;
                                        if (m_BusFrequencies.TryGetValue((int)BoardId, out freq))
                                        {
                                            input.BusFrequency = freq;
                                        }

                                        bool Ok;
                                        if (m_HdmiCoding.TryGetValue((int)BoardId, out Ok))
                                        {
                                            input.HdmiCodingOk = Ok;
                                        }

                                        if (m_HdmiLock.TryGetValue((int)BoardId, out Ok))
                                        {
                                            input.HdmiLock = Ok;
                                        }
                                    }
                                }
                            }
                            // When an exception occurs here, the transaction is not committed and
                            // false is returned; inputs already added to the two maps stay
                            // registered.
                            scope.Complete();
                        }
                        catch
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates the Audio Sources for each created Audio input
        /// </summary>
        /// <param name="BoardId">boardId The job board ID.</param>
        /// <returns>true on success.</returns>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Ion.Services.Media.Audio.AudioSource", Justification = "Set, we don't need the actual object")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "id", Justification = "Dummy code (not used)")]
        private bool CreateAudioSource(BoardInfoBoard BoardId)
        {
            // For each input of the board, a saved source whose AudioInputUniqueId matches the
            // input's Id is restored. Otherwise a new one is built from the stored "-1" template,
            // with the system TTL and channel-type or bitrate defaults chosen by board type and
            // OEM id. One source is created per input here.
            SystemService systemService = m_SvcMgr.GetService("SystemService") as SystemService;

            try
            {
                AudioSourceConfiguration backupAudioSourceConfiguration = (AudioSourceConfiguration)Configuration.Retrieve("-1", "AudioSource", typeof(AudioSourceConfiguration), false);
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardId);
                BoardInfoOemId oemId = BoardInfoWrapper.GetOemId();

                if (backupAudioSourceConfiguration != null)
                {
                    List<AudioSourceConfiguration> backupAudioSourceConfigurationList = Configuration.RetrieveList<AudioSourceConfiguration>("AudioSource");

                    if (!m_UpdatedSourceUniqueId)
                    {
                        // Seeds the source unique-id counter once per service lifetime; an empty
                        // list throws inside Max and the method returns false.
                        AudioSource.UpdateMaxUniqueId(backupAudioSourceConfigurationList.Max((x) => { return x.GetUniqueIdInt(); }));
                        m_UpdatedSourceUniqueId = true;
                    }

                    using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        try
                        {
                            Dictionary<int, AudioInput>.Enumerator audioInputEnum = m_AudioInputsUID.GetEnumerator();

                            while (audioInputEnum.MoveNext())
                            {
                                AudioInput input = audioInputEnum.Current.Value;
                                if (input.BoardId == (int)BoardId)
                                {
                                    AudioSource source = null;
                                    AudioSourceConfiguration backupInfo = backupAudioSourceConfigurationList.Where(x => Convert.ToInt32(x["AudioInputUniqueId"]) == input.Id).FirstOrDefault();

                                    if (backupInfo != null)
                                    {
                                        // GetAudioInput(input.Id) returns the same input object
                                        // being enumerated, taken from m_AudioInputsUID.
                                        source = new AudioSource(GetAudioInput(input.Id), backupInfo, false);
                                    }

                                    if (source == null)
                                    {
                                        // The system service must be available here; if it is
                                        // null, the TTL assignment throws and the method returns
                                        // false.
                                        source = new AudioSource(input, backupAudioSourceConfiguration, true);
                                        source["MulticastTTL"] = systemService.MulticastTTL;

                                        // Board-type and OEM defaults are applied only to newly
                                        // built sources, so restored sources keep their stored
                                        // channel type and bitrate.
                                        if (boardType == BoardInfoBoardType.DiscoveryF4 || boardType == BoardInfoBoardType.DiscoveryF42)
                                        {
                                            if (oemId == BoardInfoOemId.LorvebexB)
                                            {
                                                source.ChannelType = AudioChannelType.MONO;
                                            }
                                            else
                                            {
                                                source.ChannelType = AudioChannelType.Mixdown;
                                            }
                                        }
                                        else if (boardType == BoardInfoBoardType.DevelopmentF3)
                                        {
                                            source.ChannelType = AudioChannelType.Mixdown;
                                            if (oemId == BoardInfoOemId.BrileDexBA)
                                            {
                                                source.BitRate = 128000;
                                            }
                                        }
                                    }

                                    if (source != null)
                                    {
                                        // Add throws on a duplicate source id, which ends the
                                        // whole method with false.
                                        m_AudioSources.Add(source.Id, source);
                                        // The source is attached through its own
                                        // AudioInputUniqueId, which equals input.Id for both
                                        // restored and new sources.
                                        m_AudioInputsUID[source.AudioInputUniqueId].AddAudioSource(source);

                                        // For one board type the G711 law is set on every source,
                                        // restored ones included, overriding stored values.
                                        if (boardType == BoardInfoBoardType.ChobitsF4)
                                        {
                                            source.G711Law = "ulaw";
                                        }
                                    }
                                }
                            }

                            scope.Complete();
                        }
                        catch
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates the P2P connections for each created Audio input
        /// </summary>
        /// <param name="BoardId">boardId The job board ID.</param>
        /// <returns>true on success.</returns>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Ion.Services.Media.Audio.AudioInputConnection", Justification = "Set, we don't need the actual object")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Dummy method.")]
        private bool CreateP2PAudioConnection(BoardInfoBoard BoardId)
        {
            // Builds three connections, instances 1 to 3, for each input of the board. Each
            // restores a saved record when the media type, matched case-insensitively, is audio,
            // SrcInput equals the input's AudioInputId and the instance number matches; otherwise
            // it is built from the "-1" template with the next connection id. Any exception,
            // including a stored record without MediaType, skips Complete and returns false.
            bool success = true;

            try
            {
                SystemService systemService = m_SvcMgr.GetService("SystemService") as SystemService;
                P2PMediaInputConnectionConfiguration backupAudioP2PConfiguration = 
                    Configuration.Retrieve<P2PMediaInputConnectionConfiguration>(
                                                    "-1", "P2PMediaInputConnection", false);
                List<P2PMediaInputConnectionConfiguration> backupAudioP2PSourceList =
                    Configuration.RetrieveList<P2PMediaInputConnectionConfiguration>("P2PMediaInputConnection");

                // Either a missing template or a null list makes the method fail without creating
                // anything.
                if (backupAudioP2PConfiguration != null && backupAudioP2PSourceList != null)
                {
                    using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        Dictionary<int, AudioInput>.Enumerator audioInputEnum = m_AudioInputsUID.GetEnumerator();
                        while (audioInputEnum.MoveNext())
                        {
                            var input = audioInputEnum.Current.Value;

                            if (input.BoardId == (int)BoardId)
                            {
                                for (int instance = 1; instance <= 3; instance++)
                                {
                                    P2PAudioInputConnection connection = null;
                                    P2PMediaInputConnectionConfiguration backupInfo = backupAudioP2PSourceList.Where(x =>
                                            (P2PConnectionMediaType)Enum.Parse(typeof(P2PConnectionMediaType), (x["MediaType"] as string), true) == P2PConnectionMediaType.AUDIO
                                            && (x["SrcInput"] as string) == input.AudioInputId
                                            && Convert.ToInt32(x["Instance"]) == instance).FirstOrDefault();

                                    if (backupInfo != null)
                                    {
                                        connection = new P2PAudioInputConnection(input, backupInfo);
                                    }

                                    if (connection == null)
                                    {
                                        int connectionId = P2PMediaInputConnection.GetNextConnectionId();
                                        connection = new P2PAudioInputConnection(input, backupAudioP2PConfiguration, connectionId, instance);
                                    }

                                    // These fields are overwritten even on restored connections,
                                    // so stored values for them have no effect.
                                    connection.StreamMediaType = MediaBufferMediaType.INVALID;
                                    // The stream id depends only on board and board input, so all
                                    // three connections of one input share it.
                                    connection.StreamId = StreamIdGenerator.GetAudioInputStreamId((BoardInfoBoard)connection.AudioInput.BoardId, (uint)connection.AudioInput.BoardInput);

                                    // MTU and TTL come from the system service, the same values
                                    // OnStreamingConfigurationChanged later copies onto each
                                    // connection.
                                    connection.Mtu = systemService.StreamingMtu;
                                    connection.Ttl = (uint)systemService.MulticastTTL;

                                    // Add throws on a duplicate UniqueId, which aborts the
                                    // transaction and returns false.
                                    m_P2PAudioConnections.Add(connection.UniqueId, connection);
                                    m_AudioInputsUID[input.Id].AddP2PConnection(connection);
                                }
                            }
                        }

                        // Reached only when every connection for every input of the board was
                        // added.
                        scope.Complete();
                    }
                }
                else
                {
                    success = false;
                }
            }
            catch
            {
                success = false;
            }

            return success;
        }

        #region Event Subscribers management

        /// <summary>
        /// Retrieves the event subscribers delegates
        /// </summary>
        /// <returns></returns>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // Define the list of event subscribers delegates in the service
            return new List<EventSubscriberAttribute>
            {
                // ****************************** EVENT SUBSCRIBERS ****************************
                new EventSubscriberAttribute(
                    "System/BoardStarted",
                    new Action<object, string, EventArgs>(OnCpuStart)),
                // ****************************** EVENT SUBSCRIBERS ****************************
                new EventSubscriberAttribute(
                    "System/BoardStopped",
                    new Action<object, string, EventArgs>(OnCpuStop)),
                // ****************************** EVENT SUBSCRIBERS ****************************
                new EventSubscriberAttribute(
                    "VideoInput/PlugNPlayChangeAudio",
                    new Action<object, string, EventArgs>(OnPlugNPlayAudioChange)),
                // ****************************** EVENT SUBSCRIBERS ****************************
                new EventSubscriberAttribute(
                    "VideoInput/HdmiLock",
                    new Action<object, string, EventArgs>(OnHdmiLock)),
                // ****************************** EVENT SUBSCRIBERS ****************************
                new EventSubscriberAttribute(
                    "AudioInput/HdmiState",
                    new Action<object, string, EventArgs>(OnHdmiState)),
                // ****************************** EVENT SUBSCRIBERS ****************************
                new EventSubscriberAttribute(
                    "InputPin/StateChange",
                    new Action<object, string, EventArgs>(OnInputStateChanged)),
                // ****************************** EVENT SUBSCRIBERS ****************************
                new EventSubscriberAttribute(
                    "System/StreamingConfigurationChanged",
                    new Action<object, string, EventArgs>(OnStreamingConfigurationChanged)),
            }.GetEnumerator();
        }
        #endregion
    }
}
