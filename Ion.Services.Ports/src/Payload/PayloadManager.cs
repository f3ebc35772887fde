/*
 * Keeps a set of payload instances in two dictionaries, one keyed by integer Id and one by a
 * string PayloadId, and keeps their stored presets and parameters in step with the PtzManager
 * service. Board start and stop events for board 0 build or remove the payloads and their
 * parameters, using stored configuration or a template record, then fire System/InstancesUpdated.
 * A PTZ status change registers the matching payloads with PtzManager on a new thread. Sync events
 * pull preset labels and parameter names, values and maxima from PtzManager into the database
 * inside transactions. Property writes that touch payload parameters are pushed back to PtzManager
 * and then persisted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Transactions;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Data;
using ParameterConfiguration = Ion.Services.Ports.Data.PayloadParameterConfiguration;

namespace Ion.Services.Ports.Payload
{
    /// <summary>
    /// Multiple-instance service over IPayload that also subscribes to board, PTZ and payload sync
    /// topics. The dictionaries it fills come from BaseMultipleInstanceService, and several of its
    /// paths read or change them under m_LockService.
    /// </summary>
    [DisplayName("PayloadManager")]
    [Description("Payload Manager Service")]
    [ServiceIdentifier("PayloadManager")]
    [ServiceVersion("1.0")]
    [HealthCheck("PayloadManager", "Payload Manager", "internalservice", HealthCheckState.initializing)]
    public class PayloadManager : BaseMultipleInstanceService<IPayload>, IPayloadManager, IEventSubscribers
    {
        /// <summary>
        /// True while a preset-label sync thread started by OnSynchronizePayloadPresets is running.
        /// It is read and written only under m_LockObject.
        /// </summary>
        private bool m_SyncPresetLabelThreadActive;
        /// <summary>
        /// True while a parameter sync thread started by OnSynchronizePayloadParameters is running.
        /// It is kept separate from the preset flag, so a parameter sync and a preset sync can run
        /// at the same time.
        /// </summary>
        private bool m_SyncParameterLabelThreadActive;

        /// <summary>
        /// Guards only the two sync-thread flags. It is separate from m_LockService, which guards
        /// the instance dictionaries.
        /// </summary>
        private Object m_LockObject = new object();

        public PayloadManager()
            : base("payloadmanager", true)
        {
            // Registers the Count property declared below with the base service.
            AddPropertyRegInfo("Count");
        }

        #region BaseService overrides

        public override bool InitializeDatabase()
        {
            try
            {
                // Builds the database from three embedded XML resources, each paired by position
                // with the table name at the same index.
                CreateDatabase(new string[] { "PayloadConfiguration.xml", "PayloadPresetConfiguration.xml", "PayloadParameterConfiguration.xml" }, new string[] { "PayloadConfiguration", "PayloadPresetConfiguration", "PayloadParameterConfiguration" }, Resource.ResourceManager);
                // Both instance dictionaries are emptied after a rebuild, so no payload that was
                // built from the old data stays reachable. They are filled again on the next board
                // start.
                m_InstanceDictionaryUID.Clear();
                m_InstanceDictionary.Clear();
            }
            catch
            {
                // Any failure while creating the database marks the service critical and records
                // the creation-failure code, and the method returns false.
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.database_creation_failure);
                return false;
            }

            return true;
        }

        public override bool Initialize()
        {
            try
            {
                // These board queries run before base.Initialize. Their results are discarded, but
                // if either one throws, the catch below logs the error and the service is marked
                // critical.
                BoardInfoWrapper.GetBoardType(BoardInfoBoard.Local);
                BoardInfoWrapper.GetProductId();

                if (base.Initialize())
                {
                    // Only a successful base.Initialize reaches the healthy state. A false return
                    // or an exception both fall through to the critical state with the
                    // invalid-data-format code.
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
                    return true;
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.Framework, "Initialization error", ex);
            }

            HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
            HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.invalid_data_format);
            return false;
        }


        public override bool IsServiceEnabled()
        {
            // A null answer from the feature lookup counts as not enabled.
            return ProductManager.GetInstance().IsFeatureSupported("payload").GetValueOrDefault();
        }

        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            // The first pass only decides whether parameter handling is needed; the actual
            // handling happens after the base call has applied the values.
            var needToSaveParameters = false;
            properties.ForEach(delegate(PropertyDescription x) {
                // Every AlternateName must split into at least two dot-separated parts, or
                // tokens[1] throws. For "payload_1.parameter_3.name" the tokens are "payload_1",
                // "parameter_3" and "name", so the check matches.
                var tokens = x.AlternateName.Split(new char[] {'.'}, StringSplitOptions.RemoveEmptyEntries);

                if (tokens[0].StartsWith("payload") && tokens[1].StartsWith("parameter"))
                {
                    needToSaveParameters = true;
                }
            });

            // The base call applies the values, and its returned list is what the second pass
            // works through.
            var result = base.SetProperties(properties);

            if (needToSaveParameters)
            {
                // The PtzManager service is used through its IPayloadControl interface to push
                // each changed label or value to the device side.
                var ptzManager = ((IPayloadControl) ServiceManager.GetInstance().GetService("PtzManager"));

                // All PtzManager pushes and Persist calls share one ambient transaction. An
                // exception skips Complete and rethrows, so the database writes in the scope are
                // rolled back.
                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    try
                    {
                        result.ForEach(delegate(PropertyDescription x) {
                            // Splitting on both '.' and '_' turns "payload_1.parameter_3.name"
                            // into "payload", "1", "parameter", "3", "name", so tokens[2] is the
                            // parameter marker and tokens[4] is the field name, compared without
                            // regard to case.
                            var tokens = x.AlternateName.Split(new char[] { '.', '_' }, StringSplitOptions.RemoveEmptyEntries);
                            // Only returned properties whose instance is a PayloadParameter are
                            // handled here; other properties in a mixed request are skipped.
                            var parameter = x.Instance as PayloadParameter;
                            if (parameter == null)
                                return;
                            if (tokens[0].StartsWith("payload") && tokens[2].StartsWith("parameter") && String.Compare(tokens[4], "name", true) == 0)
                            {
                                ptzManager.SetPayloadParameterLabel(parameter.PayloadId, parameter.Id, parameter.Name);
                            }
                            else if (tokens[0].StartsWith("payload") && tokens[2].StartsWith("parameter") && String.Compare(tokens[4], "value", true) == 0)
                            {
                                // Convert.ToUInt16 throws on a value outside 0 to 65535, which
                                // aborts the whole transaction.
                                ptzManager.SetPayloadParameterValue(parameter.PayloadId, parameter.Id, Convert.ToUInt16(parameter.Value));
                            }

                            // Persist runs for every parameter property, including ones whose
                            // field is neither name nor value.
                            parameter.Persist();
                        });

                        scope.Complete();
                    }
                    catch
                    {
                        throw;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The componentName argument is not used. Each name is the ToString of a payload in the
        /// string-keyed dictionary, read without taking m_LockService.
        /// </summary>
        public override String[] GetInstanceNames(String componentName)
        {
            var enumerator = m_InstanceDictionary.GetEnumerator();
            var names = new List<String>();
            while (enumerator.MoveNext())
            {
                names.Add(enumerator.Current.Value.ToString());
            }
            return names.ToArray();

        }

        public override void Shutdown()
        {
            // The dictionaries are cleared before base.Shutdown runs. This drops the payload
            // references without disposing them, unlike DeletePayload.
            m_InstanceDictionaryUID.Clear();
            m_InstanceDictionary.Clear();

            base.Shutdown();
        }

        public override bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Dispose goes through Shutdown first, so the dictionaries are cleared before the base
        /// disposal.
        /// </summary>
        public override void Dispose()
        {
            Shutdown();
            base.Dispose();
        }
        #endregion

        #region properties
        [Property(ComponentAttributeName = "#.count", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PayloadManager")]
        public int Count
        {
            // Counts only the payloads on the caller's board. The board comes from the "tid" entry
            // in the call context, and a missing entry means board 0.
            get
            {
                int count = 0;
                int currentBoardId = 0;
                if(AltetixCallContext.GetInstance()["tid"] != null)
                    currentBoardId = ((IListenerBindingInfo) AltetixCallContext.GetInstance()["tid"]).BoardId;
                
                foreach (var payload in m_InstanceDictionaryUID.Values)
                {
                    // Every stored value is cast to the concrete Payload type to reach BoardId.
                    if (((Payload)payload).BoardId == currentBoardId)
                        count++;
                }

                return count;
            }
        }
        #endregion

        #region PayloadManager methods

        /// <summary>
        /// The source string is normalised to the dictionary key form. "payload_2" becomes "2" and
        /// then "2:0", because a one-character key gets ":0" added. "payload_12" becomes "12" and
        /// is left without a suffix.
        /// </summary>
        public IPayload GetPayload(String source)
        {
            if(source.StartsWith("payload_"))
                source = source.Substring(source.IndexOf('_') + 1);

            if (source.Length == 1)
                source = source + ":0";

            if (m_InstanceDictionary.ContainsKey(source))
            {
                // An unknown key returns null rather than throwing.
                return m_InstanceDictionary[source];
            }

            return null;
        }

        public IPayload GetPayload(Int32 uniqueId)
        {
            if (m_InstanceDictionaryUID.ContainsKey(uniqueId))
            {
                return m_InstanceDictionaryUID[uniqueId];
            }
            return null;
        }

        public IList<IPayload> GetPayloads()
        {
            // Returns a read-only copy of the current values. Payloads added or removed later do
            // not show up in the returned list.
            return new List<IPayload> (m_InstanceDictionaryUID.Values).AsReadOnly();
        }

        public void ResetPayloadPresets()
        {
            // Preset labels are read through the IPtzControl view of the PtzManager service.
            var ptzManager = ((IPtzControl)ServiceManager.GetInstance().GetService("PtzManager"));

            // The payloads are copied under the lock, so the slow PtzManager calls below run
            // without holding m_LockService.
            var arrayList = new List<IPayload>();
            lock (m_LockService)
            {
                foreach (var payload in m_InstanceDictionary.Values)
                {
                    arrayList.Add(payload);
                }
            }

            // One transaction covers all payloads. An exception from ClearPresetsLabel or
            // GetPresets is outside the inner try and leaves the scope without Complete, which
            // rolls the whole reset back.
            using (var scope = new TransactionScope(TransactionScopeOption.Required))
            {
                arrayList.ForEach(delegate(IPayload x) {
                    // Labels are cleared first. The loop then writes back each label PtzManager
                    // still reports, and a null label is stored as an empty string.
                    x.ClearPresetsLabel();
                    var presets = new List<IPtzPreset>(x.GetPresets());
                    try
                    {
                        presets.ForEach(delegate(IPtzPreset y) {
                            var presetLabel = ptzManager.GetPresetLabel(x.Id, y.PresetId);
                            if (presetLabel == null)
                                presetLabel = String.Empty;

                            y.PresetName = presetLabel;
                            ((DataObject) y).Persist();
                        });
                    }
                    catch (Exception exception)
                    {
                        // A failure while reading labels for one payload is logged, and the loop
                        // moves on to the next payload. Presets already persisted in that payload
                        // stay in the transaction.
                        m_Logger.Log(TraceModule.MediaEngine, "Getting payload preset label failed", exception);
                    }
                });
                scope.Complete();
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Creates the payloads for one board. Each slot from 1 to PayloadMaxCount uses the stored
        /// configuration whose unique id equals the slot number, or else a copy of the template
        /// with the next free unique id.
        /// </summary>
        private bool CreatePayloads(BoardInfoBoard BoardId)
        {
            var payloads = new List<Payload>();
            bool result = false;

            BoardInfoBoardCpuInfo boardCpuInfo;
            boardCpuInfo.BoardId = BoardId;
            boardCpuInfo.CpuId = BoardInfoCpu.DontCare;

            // Extract information from the board index
            var type = BoardInfoWrapper.GetBoardType(BoardId);
            var productId = BoardInfoWrapper.GetProductId();
            var oemId = BoardInfoWrapper.GetOemId();
            // Stays 0 unless the board type and product id match the case below. With 0 the loop
            // creates no payloads, but the transaction still completes.
            int PayloadMaxCount = 0;


            // Platine 150
            if (type == BoardInfoBoardType.BlueLine && productId == BoardInfoProductId.Platine150)
            {
                const byte payloadMaxCount = 4;
                PayloadMaxCount = payloadMaxCount;
            }
            // The "-1" record is the template. Its BoardId is overwritten with the board being
            // started before payloads are copied from it.
            var config = Configuration.Retrieve<PayloadConfiguration>("-1", "Payload", true);
            if (config != null)
            {
                config["BoardId"] = (int) boardCpuInfo.BoardId;
                var templatePayload = new Payload(config, false);
                var payloadConfigurations = Configuration.RetrieveList<PayloadConfiguration>("Payload");

                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    result = true;

                    try
                    {
                        // Slots run from 1, so on the matched board slots 1 to 4 are looked up.
                        // For slot 3, a stored configuration with unique id 3 is reused if it
                        // exists.
                        for (int instanceIndex = 1; instanceIndex <= PayloadMaxCount; instanceIndex++)
                        {
                            var newPayload = default(Payload);

                            var configuration = payloadConfigurations.Where(cfg => instanceIndex == cfg.GetUniqueIdInt()).FirstOrDefault();
                            if (configuration != null)
                            {
                                newPayload = new Payload(configuration, registerProperties: true);
                            }

                            if (newPayload == null)
                            {
                                newPayload = new Payload(Payload.NextUniqueId, templatePayload, true);
                            }

                            if (newPayload != null)
                            {
                                payloads.Add(newPayload);
                                m_Logger.Log(TraceModule.IONControl, TraceLevel.Info, "Initialize Payload: {0}.", new object[] { newPayload.Id.ToString() });
                            }
                        }
                        scope.Complete();
                    }
                    catch (Exception ex)
                    {
                        m_Logger.Log(TraceModule.MediaEngine, ex);
                        // When the transaction fails, result becomes false and none of the
                        // payloads built so far are added to the dictionaries.
                        result = false;
                    }
                }
            }

            // Update the list of payloads
            if (result)
            {
                foreach (var payload in payloads)
                {
                    // Each payload goes into both dictionaries under its two keys. An existing
                    // entry with the same key is overwritten, not duplicated. These writes are not
                    // done under m_LockService.
                    m_InstanceDictionaryUID[payload.Id] = payload;
                    m_InstanceDictionary[payload.PayloadId] = payload;
                }
            }

            // The return value is true on every path, so OnCpuStart always goes on to create
            // parameters.
            return true;
        }

        /// <summary>
        /// Removes and disposes every payload on the given board, all under m_LockService.
        /// </summary>
        private void DeletePayload(BoardInfoBoard BoardId)
        {
            lock (m_LockService)
            {
                // The keys are copied to an array first so entries can be removed from the
                // dictionary while looping over it.
                var ids = new int[m_InstanceDictionaryUID.Keys.Count];
                m_InstanceDictionaryUID.Keys.CopyTo(ids, 0);

                foreach (var id in ids)
                {
                    var currentPayload = m_InstanceDictionaryUID[id] as Payload;
                    // The board id is compared as an int, because BoardId on Payload is stored as
                    // an int.
                    if (currentPayload.BoardId == (int) BoardId)
                    {
                        m_InstanceDictionaryUID.Remove(id);
                        m_InstanceDictionary.Remove(currentPayload.PayloadId);

                        // Since we are shutting-down the payload, we release the data object
                        var disposable = currentPayload as IDisposable;
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the parameters for each payload in the list. Each index from 0 to
        /// PayloadParameterMaxCount - 1 uses the stored record matching both PayloadId and
        /// InternalId, or else a copy of the template.
        /// </summary>
        private bool CreatePayloadParameters(List<IPayload> payloads)
        {
            try
            {
                // Check whether PayloadControl is available
                var presetControlService = ((IPayloadControl)ServiceManager.GetInstance().GetService("PtzManager"));
                // With no PtzManager service, no parameters are created and the method still
                // reports success.
                if ( presetControlService == null )
                {
                    return true;
                } 

                // Load configuration template
                var config = Configuration.Retrieve<ParameterConfiguration>("-1", "PayloadParameter", false);
                if (config != null)
                {
                    var templatePreset = new PayloadParameter(config);

                    // Retrieve Configuration files
                    var parameterConfigurations = Configuration.RetrieveList<ParameterConfiguration>("PayloadParameter");

                    // Retrieve max unique index
                    var maxUniqueId = -1;
                    if (parameterConfigurations.Count > 0)
                    {
                        // The highest stored unique id, or -1 when nothing is stored, is handed to
                        // PayloadParameter. New parameters built from the template therefore get
                        // ids above every stored one.
                        maxUniqueId = parameterConfigurations.Max(x => x.GetUniqueIdInt());
                    }
                    PayloadParameter.UpdateMaxUniqueId(maxUniqueId);
                    int PayloadParameterMaxCount = 0;

                    // Extract information from the board index
                    var type = BoardInfoWrapper.GetBoardType(0);
                    var productId = BoardInfoWrapper.GetProductId();
                    var oemId = BoardInfoWrapper.GetOemId();

                    // Platine 150
                    if (type == BoardInfoBoardType.BlueLine && productId == BoardInfoProductId.Platine150)
                    {
                        const short payloadParameterMaxCount = 128;
                        PayloadParameterMaxCount = payloadParameterMaxCount;
                    }

                    // Create parameter from  max parameter
                    using (var scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        try
                        {
                            // On the matched board, 4 payloads times 128 indexes gives 512
                            // parameters. Every payload in the list gets its full set, including
                            // payloads that already had parameters.
                            for (int i = 0; i < payloads.Count; i++)
                            {
                                IPayload pl = payloads[i];
                                var index = 0;
                                for (index = 0; index < PayloadParameterMaxCount; index++)
                                {
                                    var parameter = default(PayloadParameter);
                                    // The match compares the record's PayloadId with the payload's
                                    // integer Id, not its string PayloadId, and InternalId with
                                    // the index, both converted to Int32.
                                    var configuration = parameterConfigurations.Where(x => Convert.ToInt32(x["PayloadId"]) == pl.Id && Convert.ToInt32(x["InternalId"]) == index).FirstOrDefault();
                                    if (configuration != null)
                                    {
                                        parameter = new PayloadParameter(pl, configuration);
                                    }
                                    if (parameter == null)
                                    {
                                        parameter = new PayloadParameter(index, pl, templatePreset);
                                    }

                                    if (parameter != null)
                                    {
                                        ((Payload)pl).AddParameter(parameter);
                                    }
                                }
                            }
                            scope.Complete();
                        }
                        catch (Exception ex)
                        {
                            m_Logger.Log(TraceModule.IONControl, ex);
                            // A failure inside the transaction returns false before Complete, so
                            // the scope rolls back. Parameters already added to payloads in memory
                            // are not removed.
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
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.IONControl, ex);
                return false;
            }
        }

        /// <summary>
        /// Reads each matching payload's parameters back from PtzManager and persists them, with
        /// one transaction for each payload.
        /// </summary>
        private void InternalSynchronizePayloadParameters(PtzProtocol protocol)
        {
            // Retrieve all the payloads registered with the protocol
            var currentPayloads = new List<IPayload>();
            // The payloads are copied under the lock, so the PtzManager calls below run without
            // holding it.
            lock (m_LockService)
            {
                foreach (var payload in m_InstanceDictionary.Values)
                {
                    if (payload.PtzProtocol == protocol)
                    {
                        currentPayloads.Add(payload);
                    }
                }
            }

            var ptzManager = ((IPayloadControl) ServiceManager.GetInstance().GetService("PtzManager"));

            currentPayloads.ForEach(delegate(IPayload x) {
                    var parameters = new List<IPayloadParameter>(x.GetParameters());

                    using (var scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        try
                        {
                            parameters.ForEach(delegate(IPayloadParameter y) {
                                var max = UInt16.MinValue;
                                // The maximum comes back through the out argument. Its starting
                                // value is never used.
                                var value = ptzManager.GetPayloadParameterValue(x.Id, y.Id, out max);

                                var name = ptzManager.GetPayloadParameterLabel(x.Id, y.Id);
                                if (name == null)
                                    name = String.Empty;

                                // A null label is stored as an empty string so the Name field is
                                // never left null.
                                y.Name = name;
                                y.MaxValue = max;
                                y.Value = value;
                                m_Logger.Log(TraceModule.IONControl, TraceLevel.Debug, String.Format("Synchronizing payload_{0}.parameter_{1} : {2} : {3} - {4}", x.Id, y.Id, y.Value, y.MaxValue, y.Name));
                                ((DataObject) y).Persist();
                            });
                        }
                        catch (Exception exception)
                        {
                            m_Logger.Log(TraceModule.MediaEngine, "Getting payload parameter attributes failed",
                                exception);
                        }

                        // Complete runs even after the catch has logged an error. Parameters
                        // persisted before the failure in that payload are therefore kept.
                        scope.Complete();
                    }
                });
        }

        /// <summary>
        /// Reads each matching payload's preset labels from PtzManager and persists them, with one
        /// transaction for each payload. A null label is stored as an empty string.
        /// </summary>
        private void InternalSynchronizePayloadPresets(PtzProtocol protocol)
        {
            // Retrieve all the payloads registered with the protocol
            var currentPayloads = new List<IPayload>();
            lock (m_LockService)
            {
                foreach (var payload in m_InstanceDictionary.Values)
                {
                    if (payload.PtzProtocol == protocol)
                    {
                        currentPayloads.Add(payload);
                    }
                }
            }

            var ptzManager = ((IPtzControl) ServiceManager.GetInstance().GetService("PtzManager"));

            currentPayloads.ForEach(delegate(IPayload x) {
                    var presets = new List<IPtzPreset>(x.GetPresets());

                    using (var scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        try
                        {
                            presets.ForEach(delegate(IPtzPreset y) {
                                var presetLabel = ptzManager.GetPresetLabel(x.Id, y.PresetId);
                                if (presetLabel == null)
                                    presetLabel = String.Empty;

                                y.PresetName = presetLabel;
                                ((DataObject) y).Persist();
                            });
                        }
                        catch (Exception exception)
                        {
                            m_Logger.Log(TraceModule.MediaEngine, "Getting payload preset label failed",
                                exception);
                        }

                        // As with parameters, the scope completes after a logged failure. Labels
                        // persisted before the failure are committed.
                        scope.Complete();
                    }
                });
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Only board 0 is handled; start events for any other board are ignored.
        /// </summary>
        public void OnCpuStart(object sender, String topicName, EventArgs e)
        {
            try
            {
                var eventArgs = (EventManagerArgs) e;

                if ((BoardInfoBoard) eventArgs["boardId"] == 0)
                {
                    if (CreatePayloads((BoardInfoBoard) eventArgs["boardId"]))
                    {
                        // All payloads currently in the string-keyed dictionary are passed on, not
                        // only the ones just created.
                        if (CreatePayloadParameters(new List<IPayload>(m_InstanceDictionary.Values)))
                        {
                            eventArgs = new EventManagerArgs(GetType().Name);
                            // InstancesUpdated is fired only when both the payloads and their
                            // parameters were created.
                            EventManager.GetInstance().Fire(this, "System/InstancesUpdated", eventArgs);
                        }
                        else
                        {
                            m_Logger.Log(TraceModule.MediaEngine, TraceLevel.Error, "Failed to create the payload parameters for {0}.", (BoardInfoBoard) eventArgs["boardId"]);
                        }
                   }
                   else
                   {
                        m_Logger.Log(TraceModule.MediaEngine, TraceLevel.Error, "Failed to create the payload structures for {0}.", (BoardInfoBoard)eventArgs["boardId"]);
                   }
                }
            }
            catch (Exception exception)
            {
                // Exceptions are logged and swallowed, including a bad cast of the event
                // arguments.
                m_Logger.Log(TraceModule.MediaEngine, "Failed to create the payload structures", exception);
            }
        }

        public void OnCpuStop(object sender, String topicName, EventArgs e)
        {
            try
            {
                var eventArgs = (EventManagerArgs) e;
                // Only board 0 is handled, the same as in OnCpuStart.
                if ((BoardInfoBoard) eventArgs["boardId"] == 0)
                {
                    DeletePayload((BoardInfoBoard) eventArgs["boardId"]);

                    eventArgs = new EventManagerArgs(GetType().Name);
                    // The update event is fired after every removal, even when the board had no
                    // payloads.
                    EventManager.GetInstance().Fire(this, "System/InstancesUpdated", eventArgs);
                }
            }
            catch (Exception exception)
            {
                m_Logger.Log(TraceModule.MediaEngine, "Failed to remove the payload structures", exception);
            }
        }

        public void OnPtzStatusChanged(object sender, String topicName, EventArgs e)
        {
            var eventArgs = (EventManagerArgs) e;

            try
            {
                // Only registration events are handled. An event with register set to false does
                // nothing.
                if ((bool) eventArgs["register"])
                {
                    var payloads = new List<IPayload>();
                    var protocol = (PtzProtocol)eventArgs["protocol"];
                    // The payloads using the reported protocol are copied under the lock before
                    // the thread starts.
                    lock (m_LockService)
                    {
                        foreach (var payload in m_InstanceDictionary.Values)
                        {
                            if (payload.PtzProtocol == protocol)
                            {
                                payloads.Add(payload);
                            }
                        }
                    }

                    // Registration and the first sync run on a new thread, so the event handler
                    // returns at once. The try/catch here covers only the copy and the thread
                    // start, not the work done in the thread.
                    new Thread(delegate(object y) {
                        var ptzManager = ((IPtzManager) ServiceManager.GetInstance().GetService("PtzManager"));

                        payloads.ForEach(delegate(IPayload x) {
                                ptzManager.Register(x);
                            });

                        // Presets and parameters are synced here only when
                        // m_DatabaseAlreadyCreated is false. These calls run directly and do not
                        // go through the single-thread guard flags.
                        if (!m_DatabaseAlreadyCreated)
                        {
                            InternalSynchronizePayloadPresets(protocol);
                            InternalSynchronizePayloadParameters(protocol);
                        }
                    }).Start(eventArgs);
                }
            }
            catch (Exception exception)
            {
                m_Logger.Log(TraceModule.MediaEngine, "Failed to vreate the payload preset structures", exception);
            }
        }

        /// <summary>
        /// Starts a parameter sync for the event's protocol unless one is already running. A
        /// request that arrives during a sync is dropped, not queued, even if it names another
        /// protocol.
        /// </summary>
        public void OnSynchronizePayloadParameters(object sender, String topicName, EventArgs e)
        {
            var eventArgs = (EventManagerArgs) e;
            var protocol = (PtzProtocol)eventArgs["protocol"];

            var runThread = false;
            // The flag is checked and set inside the same lock, so two events arriving together
            // cannot both start a thread.
            lock (m_LockObject)
            {
                if (!m_SyncParameterLabelThreadActive)
                {
                    runThread = true;
                    m_SyncParameterLabelThreadActive = true;
                }
            }

            if (runThread)
            {
                new Thread(delegate(object y) {
                    try
                    {
                        InternalSynchronizePayloadParameters(protocol);
                    }
                    finally
                    {
                        // The flag is cleared in finally, so a sync that throws still lets the
                        // next request start a new thread.
                        lock (m_LockObject)
                        {
                            m_SyncParameterLabelThreadActive = false;
                        }
                    }
                }).Start(eventArgs);
            }
        }

        /// <summary>
        /// Starts a preset-label sync for the event's protocol unless one is already running, using
        /// its own flag so it does not block parameter syncs. Requests that arrive during a sync
        /// are dropped.
        /// </summary>
        public void OnSynchronizePayloadPresets(object sender, String topicName, EventArgs e)
        {
            var eventArgs = (EventManagerArgs) e;
            var protocol = (PtzProtocol)eventArgs["protocol"];

            var runThread = false;
            lock (m_LockObject)
            {
                if (!m_SyncPresetLabelThreadActive)
                {
                    runThread = true;
                    m_SyncPresetLabelThreadActive = true;
                }
            }

            if (runThread)
            {
                new Thread(delegate(object y) {
                    try
                    {
                        InternalSynchronizePayloadPresets(protocol);
                    }
                    finally
                    {
                        lock (m_LockObject)
                        {
                            m_SyncPresetLabelThreadActive = false;
                        }
                    }
                }).Start(eventArgs);
            }
        }
        #endregion

        #region Register Event Subscriptions
        /// <summary>
        /// Connects each event topic to its handler: board start and stop, PTZ status changes, and
        /// the two payload sync requests.
        /// </summary>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return new List<EventSubscriberAttribute>
            {
                new EventSubscriberAttribute("System/BoardStarted", OnCpuStart),
                new EventSubscriberAttribute("System/BoardStopped", OnCpuStop),
                new EventSubscriberAttribute("Ptz/StatusChanged", OnPtzStatusChanged),
                new EventSubscriberAttribute("Payload/SyncParameters", OnSynchronizePayloadParameters),
                new EventSubscriberAttribute("Payload/SyncPresets", OnSynchronizePayloadPresets),
            }.GetEnumerator();
        }
        #endregion
    }
}
