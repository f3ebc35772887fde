/*
 * Shared base for illuminators driven by a CPU-manager addon. It loads or creates the persisted
 * configuration, records the device type and runs a repeating alive check. Subclasses supply
 * AddonId and an Apply that turns property names into a VariantList. DoConfigure sends such a list
 * and GetStatus reads status values, both passing unmanaged buffers to CPU0 of the device's board
 * with AddonId as the ApiPath. Setters call AddToContextOrApply so changes can be batched in an
 * ApplyContext or sent at once. When the alive check sees the device come back, every setting is
 * re-applied.
 */
namespace Ion.Services.Core.IlluminationDevices
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Helpers;
    using Ion.Framework.Logging;
    using Ion.Framework.Service;
    using Ion.Services.Core.Common;
    using Ion.Services.Core.Data;
    using Ion.Framework.TimerManager;
    using System.Transactions;
    using TraceLevel = Ion.Framework.Logging.TraceLevel;

    /// <summary>
    /// Base Illumination device
    /// </summary>
    internal abstract class IlluminationBaseDevice : DataObject, IIlluminationDevice, IApplyContextMember
    {
        /// <summary>
        /// Status identifier of the alive flag
        /// </summary>
        const uint STATUS_ID_IS_ALIVE = 0;

        /// <summary>
        /// Shared with subclasses so an override of Dispose(bool) can test it; set once the first
        /// call to Dispose(bool) here completes.
        /// </summary>
        protected bool disposedValue = false;        // To detect redundant calls
        /// <summary>
        /// Works as a one-shot timer: OnTimerExpired schedules the next run itself.
        /// </summary>
        IonTimer m_CheckTimer = null;

        /// <summary>
        /// Seconds between alive checks, used for the first schedule and for every reschedule.
        /// </summary>
        int m_AliveCheckInterval = 15; // Time between checks in seconds
        IlluminationDeviceType m_Type;
        /// <summary>
        /// Starts true, so a first report of alive changes nothing; only a transition from false
        /// back to true triggers a re-apply.
        /// </summary>
        bool m_IsAlive = true;

        /// <summary>
        /// IlluminationBaseDevice specific constructor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="boardId"></param>
        /// <param name="type"></param>
        /// <param name="cfg"></param>
        public IlluminationBaseDevice(int id, int boardId, IlluminationDeviceType type, IConfiguration cfg)
            : base(string.Format("illuminator_{0}", id), boardId, cfg, false, true)
        {
            m_Type = type;
            // Stored as the enum; the Type getter converts it to its name string.
            m_Configuration["Type"] = m_Type;
            m_CheckTimer = new IonTimer(ComponentName);
            m_CheckTimer.ExpirationCallback += new ExpiredTimerHandler(OnTimerExpired);
            // Started before the subclass constructor body runs, so the first check comes about 15
            // seconds after construction.
            m_CheckTimer.ScheduleTaskInSeconds(m_AliveCheckInterval);
            AddPropertyRegInfo("Type");
            AddPropertyRegInfo("IsAlive");

            // don't register the attributes here:
            // device types are not fully initialized and aren't ready for web services to access them
            // so register attributes in the device's own code after all initialization is completed
        }

        /// <summary>
        /// IlluminationBaseDevice constructor using the stored configuration of the device
        /// </summary>
        /// <param name="id"></param>
        /// <param name="boardId"></param>
        /// <param name="type"></param>
        public IlluminationBaseDevice(int id, int boardId, IlluminationDeviceType type)
            : this(id, boardId, type, GetConfiguration((((int)type << 16) + id).ToString()))
        {
        }

        #region Public properties

        /// <summary>
        /// Illuminator type (IrLight, Flashlight)
        /// </summary>
        #region Type
        [Property(
            ComponentAttributeName = "#.type",
            IsPublic = true,
            IsExportable = false,
            ReadAccess=4,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            ReadOnly = true)]
        public String Type
        {
            get
            {
                return (Convert.ToString(m_Configuration["Type"]));
            }
        }
        #endregion // Type


        /// <summary>
        /// Light source alive status
        /// </summary>
        #region IsAlive
        [Property(
            ComponentAttributeName = "#.isalive",
            ReadOnly = true,
            IsPublic = false,
            IsExportable = false,
            ReadAccess = 4,
            HttpServiceName = "system",
            ServiceName = "SystemService")]
        public bool IsAlive
        {
            get
            {
                return m_IsAlive;
            }
        }
        #endregion // IsAlive

        #endregion

        /// <summary>
        /// Dispose object
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The timer handler is removed and the timer cancelled only on the disposing path; a
            // call with false still marks the object disposed.
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Destroy components
                    m_CheckTimer.ExpirationCallback -= new ExpiredTimerHandler(OnTimerExpired);
                    m_CheckTimer.CancelTimer();
                }
                disposedValue = true;
            }
        }

        /// <summary>
        /// Dispose object implementation
        /// </summary>
        public override void Dispose()
        {
            // Dispose(bool) is virtual, so this reaches the most derived override first, which for
            // AimFlirIlluminator passes on to this one.
            Dispose(true);
            base.Dispose();
        }

        /// <summary>
        /// If this returns true and there is an ApplyContext in place, the CPU manager will be configured when 
        /// the ApplyContext is closed. In this case, Apply wont be executed for the specified element.
        /// </summary>
        /// <param name="element"></param>
        protected void AddToContextOrApply(string element)
        {
            // When no context takes the element, Apply runs at once with a one-element list, so
            // only that setting is sent.
            if (!ApplyContext.AppendToContext(this, element))
            {
                Apply(new List<string>() { element });
            }
        }

        /// <summary>
        /// Static because the chained constructor calls it in its initializer. The id is the type
        /// value shifted left 16 bits plus the device id: a type value of 2 with id 3 gives 131075.
        /// With no stored record, a new one is created and filled from the template record with id
        /// -1.
        /// </summary>
        protected static IConfiguration GetConfiguration(string cfgId)
        {
            IConfiguration cfg = null;
            cfg = Configuration.Retrieve(cfgId, "Illuminator", typeof(IlluminatorConfiguration), false);
            if (cfg == null)
            {
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    // Set defaults from the template configuration (copy)
                    Configuration defaultCfg = Configuration.Retrieve("-1", "Illuminator", typeof(IlluminatorConfiguration), false);
                    IlluminatorConfiguration newCfg = Configuration.CreateNew(cfgId, "Illuminator", typeof(IlluminatorConfiguration)) as IlluminatorConfiguration;
                    // Ten fields are copied, including Mode, Brightness, Frequency and both LED
                    // brightness values that the devices here read.
                    newCfg["Enabled"] = defaultCfg["Enabled"];
                    newCfg["Type"] = defaultCfg["Type"];
                    newCfg["Mode"] = defaultCfg["Mode"];
                    newCfg["Brightness"] = defaultCfg["Brightness"];
                    newCfg["BeamWidth"] = defaultCfg["BeamWidth"];
                    newCfg["BeamWidthEnabled"] = defaultCfg["BeamWidthEnabled"];
                    newCfg["AssociatedVideoInputId"] = defaultCfg["AssociatedVideoInputId"];
                    newCfg["Frequency"] = defaultCfg["Frequency"];
                    newCfg["Led1Brightness"] = defaultCfg["Led1Brightness"];
                    newCfg["Led2Brightness"] = defaultCfg["Led2Brightness"];
                    // Without Complete the scope rolls the transaction back when disposed, so the
                    // new record is committed only after all ten copies succeed.
                    scope.Complete();
                    cfg = newCfg;
                }
            }

            return cfg;
        }

        /// <summary>
        /// Apply -- base class method.
        /// </summary>
        /// <returns></returns>
        public abstract bool Apply(List<string> elementsToApply);

        /// <summary>
        /// Addon identifier
        /// </summary>
        protected abstract string AddonId();

        /// <summary>
        /// Sends a batch of settings to the addon and reports the outcome only through the log; it
        /// returns nothing and raises no error of its own.
        /// </summary>
        protected void DoConfigure(VariantList toConfigure)
        {
            VariantList serializeIn = new VariantList();
            VariantList serializeOut = new VariantList();
            // The ApiPath string is placed first, ahead of every setting.
            serializeIn.InsertAsciiString(AddonId(), (uint)ConfigurationVariantId.ApiPath);
            foreach (Variant v in toConfigure)
            {
                serializeIn.Add(v);
            }

            IntPtr serializeIn_ptr = IntPtr.Zero;
            IntPtr serializeOut_ptr = IntPtr.Zero;

            serializeIn.SerializeToUnmanaged(out serializeIn_ptr);

            // The board id is cast to the board enum, and the addon is always addressed on CPU0.
            if (CpuManager.CpuManagerConfigureAddon((BoardInfoBoard)BoardId, BoardInfoCpu.BOARDINFO_CPU0, serializeIn_ptr, ref serializeOut_ptr))
            {
                if (IntPtr.Zero != serializeOut_ptr)
                {
                    serializeOut.DeserializeFromUnmanaged(serializeOut_ptr);
                    if (serializeOut.Count > 0)
                    {
                        // The reply begins with a U32 overall result; a nonzero value is logged as
                        // critical, and any further entries are logged as failures for their
                        // identifiers.
                        if (serializeOut[0].VariantType == VariantEnum.ENUM_U32)
                        {
                            if (serializeOut[0].Result != 0)
                            {
                                m_Logger.Log(TraceModule.IonCoreServices, TraceLevel.Critical, "CpuManagerConfigureAddon Result is {0}", serializeOut[0].Result);
                            }
                            if (serializeOut.Count > 1)
                            {
                                for (int i = 1; i < serializeOut.Count; i++)
                                {
                                    m_Logger.Log(TraceModule.IonCoreServices, TraceLevel.Critical, "CpuManagerConfigureAddon Failed for {0} with error {1}", serializeOut[i].Identifier, serializeOut[i].Value.ToString());
                                }
                            }
                        }
                        else
                        {
                            m_Logger.Log(TraceModule.IonCoreServices, TraceLevel.Error, "CpuManagerConfigureAddon First result");
                        }
                    }
                    else
                    {
                        m_Logger.Log(TraceModule.IonCoreServices, TraceLevel.Error, "CpuManagerConfigureAddon serializeOut is empty");
                    }
                }
                else
                {
                    m_Logger.Log(TraceModule.IonCoreServices, TraceLevel.Error, "CpuManagerConfigureAddon serializeOut is null");
                }
            }
            else
            {
                m_Logger.Log(TraceModule.IonCoreServices, TraceLevel.Error, "CpuManagerConfigureAddon returned false");
            }
            // Both unmanaged streams are released once the call returns, whatever its outcome, and
            // the pointers are cleared.
            if (IntPtr.Zero != serializeIn_ptr)
            {
                VariantList.VariantListReleaseStream(serializeIn_ptr);
                serializeIn_ptr = IntPtr.Zero;
            }
            if (IntPtr.Zero != serializeOut_ptr)
            {
                VariantList.VariantListReleaseStream(serializeOut_ptr);
                serializeOut_ptr = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Fills the caller's dictionary in place: each key is sent as a request and, on success,
        /// its value is replaced by the addon's answer. On any failure the entries keep what they
        /// held, which is null for the callers here, so callers must handle that.
        /// </summary>
        protected void GetStatus(Dictionary<uint, Object> valuesToGet)
        {
            VariantList serializeIn = new VariantList();
            VariantList serializeOut = new VariantList();
            serializeIn.InsertAsciiString(AddonId(), (uint)ConfigurationVariantId.ApiPath);
            foreach (uint id in valuesToGet.Keys)
            {
                // Each status id is sent as both the value and the identifier of its variant.
                serializeIn.Insert(id, id);
            }

            IntPtr serializeIn_ptr = IntPtr.Zero;
            IntPtr serializeOut_ptr = IntPtr.Zero;

            serializeIn.SerializeToUnmanaged(out serializeIn_ptr);

            // Same call shape and buffer handling as DoConfigure, but reading status instead of
            // writing settings.
            if (CpuManager.CpuManagerGetAddonStatus((BoardInfoBoard)BoardId, BoardInfoCpu.BOARDINFO_CPU0, serializeIn_ptr, ref serializeOut_ptr))
            {
                if (IntPtr.Zero != serializeOut_ptr)
                {
                    serializeOut.DeserializeFromUnmanaged(serializeOut_ptr);
                    if (serializeOut.Count > 0)
                    {
                        if (serializeOut[0].VariantType == VariantEnum.ENUM_U32)
                        {
                            // A nonzero result skips copying, leaving every requested entry as it
                            // was.
                            if (serializeOut[0].Result != 0)
                            {
                                m_Logger.Log(TraceModule.IonCoreServices, TraceLevel.Critical, "CpuManagerGetAddonStatus Result is {0}", serializeOut[0].Result);
                            }
                            else
                            {
                                // Both lists hold one extra entry at index 0 (the ApiPath going
                                // out, the result coming back), so one requested id should give
                                // two entries each way. A shortfall is logged, but the values that
                                // did arrive are still copied.
                                if (serializeOut.Count != serializeIn.Count)
                                {
                                    m_Logger.Log(TraceModule.IonCoreServices, TraceLevel.Critical, "CpuManagerGetAddonStatus Not all values returned {0} != {1}", serializeOut.Count, serializeIn.Count);
                                }
                                // Starts at 1 to skip the result entry.
                                for (int i = 1; i < serializeOut.Count; i++)
                                {
                                    Variant v = serializeOut[i];
                                    // Identifiers that were not requested are logged and not added
                                    // to the dictionary.
                                    if (valuesToGet.ContainsKey(v.Identifier))
                                    {
                                        valuesToGet[v.Identifier] = v.Value;
                                    }
                                    else
                                    {
                                        m_Logger.Log(TraceModule.IonCoreServices, TraceLevel.Error, "CpuManagerGetAddonStatus Element {0} not present in reques", v.Identifier);
                                    }
                                }
                            }

                        }
                        else
                        {
                            m_Logger.Log(TraceModule.IonCoreServices, TraceLevel.Error, "CpuManagerGetAddonStatus First result");
                        }
                    }
                    else
                    {
                        m_Logger.Log(TraceModule.IonCoreServices, TraceLevel.Error, "CpuManagerGetAddonStatus serializeOut is empty");
                    }
                }
                else
                {
                    m_Logger.Log(TraceModule.IonCoreServices, TraceLevel.Error, "CpuManagerGetAddonStatus serializeOut is null");
                }
            }
            else
            {
                m_Logger.Log(TraceModule.IonCoreServices, TraceLevel.Error, "CpuManagerGetAddonStatus returned false");
            }
            if (IntPtr.Zero != serializeIn_ptr)
            {
                VariantList.VariantListReleaseStream(serializeIn_ptr);
                serializeIn_ptr = IntPtr.Zero;
            }
            if (IntPtr.Zero != serializeOut_ptr)
            {
                VariantList.VariantListReleaseStream(serializeOut_ptr);
                serializeOut_ptr = IntPtr.Zero;
            }

        }

        /// <summary>
        /// Polls the addon's alive flag. A failed query leaves the value null and m_IsAlive
        /// unchanged. A change to false is only recorded, while a change back to true re-sends
        /// every stored setting through Apply(null).
        /// </summary>
        private void OnTimerExpired(Object context, TimerEventArgs args)
        {
            Dictionary<UInt32, Object> toQuery = new Dictionary<UInt32, Object>();
            toQuery[STATUS_ID_IS_ALIVE] = null;
            GetStatus(toQuery);

            Object aliveObj = toQuery[STATUS_ID_IS_ALIVE];
            if (null != aliveObj)
            {
                bool alive = Convert.ToBoolean(aliveObj);
                if (m_IsAlive != alive)
                {
                    m_IsAlive = alive;
                    if (m_IsAlive)
                    {
                        Apply(null);
                    }
                }
            }

            // Rescheduled on every path, so checks continue every 15 seconds until Dispose cancels
            // the timer.
            m_CheckTimer.ScheduleTaskInSeconds(m_AliveCheckInterval);
        }

    }
}
