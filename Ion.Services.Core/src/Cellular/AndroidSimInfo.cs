/*
 * Keeps a cached view of one Android SIM slot, refreshed from a CmdSystemManager, and exposes it
 * as registered component properties. Status-based getters go through UpdateStatusData, APN
 * getters through UpdateApnData, and the data-enabled getter through UpdateDataEnabledData. Each
 * refresher compares its own timestamp with a 5000 ms window, and setting a timestamp to
 * DateTime.MinValue forces the next read to query the device. RefreshApns reconciles the device
 * APN list against a requested list by name, and per-slot settings live in a CellularSimInfo
 * configuration entry. The constructor must load that entry before applying defaults, refreshing
 * status and registering properties.
 */
using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using Ion.Services.Core.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Services.Core.Cellular
{
    public class AndroidSimInfo : ApiObject, ISimCard
    {
        /// <summary>
        /// Refresh window in milliseconds shared by the status, APN and data-enabled caches; a read
        /// 4000 ms after the last query uses the cache, and one at 5001 ms queries again.
        /// </summary>
        private const long STATUS_DATA_DURATION = 5000;
        /// <summary>
        /// How long, in milliseconds, InhibitSimRebootTrace suppresses the MCC/MNC change log line.
        /// </summary>
        private const long TRACE_INHIBIT_DURATION = 15000;
        private int m_Instance;
        private CmdSystemManager m_CmdManager;

        /// <summary>
        /// The component name is the parent name plus ".sim_" and the one-based slot, so parent
        /// "cellular" with instance 0 gives "cellular.sim_1". m_Status is assigned before anything
        /// else because every refresh indexes the manager results by m_Status.SimIndex.
        /// </summary>
        public AndroidSimInfo(string parentComponent, int instance, SimStatus simStatus, CmdSystemManager cmdManager, SimDefaultCfgInfo defaultCfg) :
            base(0, parentComponent + ".sim_" + (instance + 1), false)
        {
            m_CmdManager = cmdManager;
            m_Instance = instance;
            m_Status = simStatus;
            // Stamping now lets the first UpdateStatusData skip a query and keep the passed-in
            // status, unless the eUICC dirty flag or a roaming write forces a refresh.
            m_LastStatusCheck = DateTime.UtcNow;
            LoadConfiguration();
            // Defaults apply when the caller asks or when LoadConfiguration had to create a new
            // entry. Applying them leaves the eUICC flag dirty, so the following UpdateStatusData
            // always queries.
            if (defaultCfg.ToDefault || m_FromDefault) UpdateDefaultValues(defaultCfg);
            UpdateStatusData();
            UpdateApnData();

            string prevSimId = Convert.ToString(m_Configuration["PreviousSimId"]);
            // A newly created configuration entry is also treated as a SIM change, even when the
            // stored and current numbers match.
            if (SimNumber != prevSimId || m_FromDefault)
            {
                m_Logger.Log(TraceModule.GLOBAL, TraceLevel.INFO, "Sim " + (instance + 1) + " change detected ('" + prevSimId + "' -> '" + SimNumber + "')");
                string cfgList = AtCmdHelper.GetMbnCfgList();
                m_Logger.Log(TraceModule.GLOBAL, TraceLevel.INFO, "Sim List '\n" + cfgList + "'");
                // A blank SIM number means the slot now has no SIM, and only then is the
                // deactivate helper called.
                if (String.IsNullOrWhiteSpace(SimNumber))
                {
                    m_Logger.Log(TraceModule.GLOBAL, TraceLevel.INFO, "AndroidSimInfo Deactivating");

                    AtCmdHelper.GetMbnCfgDeactivate();
                }
                // Storing the current number means the change branch runs only once per swap, not
                // on every start.
                m_Configuration["PreviousSimId"] = SimNumber;
                m_Configuration.Persist();
            }
            base.AddPropertyRegInfo(nameof(Imei));
            base.AddPropertyRegInfo(nameof(State));
            base.AddPropertyRegInfo(nameof(SimNumber));
            base.AddPropertyRegInfo(nameof(Mcc));
            base.AddPropertyRegInfo(nameof(Mnc));
            base.AddPropertyRegInfo(nameof(Carrier));
            base.AddPropertyRegInfo(nameof(Imsi));
            base.AddPropertyRegInfo(nameof(Apns));
            base.AddPropertyRegInfo(nameof(PreferredApn));
            base.AddPropertyRegInfo(nameof(DataEnabled));
            base.AddPropertyRegInfo(nameof(DataState));
            base.AddPropertyRegInfo(nameof(IsActiveDataSim));
            base.AddPropertyRegInfo(nameof(DataRoamingEnabled));
            // AssumeIonEUICC is registered only for boards with no OEM id, the same condition
            // under which UpdateDefaultValues sets it to true.
            if (defaultCfg.Oem == Framework.BoardInfoOemId.None)
            {
                base.AddPropertyRegInfo(nameof(AssumeIonEUICC));
            }
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        /// <summary>
        /// Board description used by UpdateDefaultValues; ToDefault forces defaults, and BoardType
        /// and Oem select the data and roaming defaults.
        /// </summary>
        public struct SimDefaultCfgInfo
        {
            public bool ToDefault;
            public Framework.BoardInfoBoardFamily BoardFamily;
            public Framework.BoardInfoBoardType BoardType;
            public Framework.IonVersion BoardVersion;
            public Framework.BoardInfoProductId Product;
            public Framework.BoardInfoOemId Oem;
        }

        /// <summary>
        /// Device APN list, replaced wholesale by UpdateApnData; reads and writes of this reference
        /// take m_ApnListLock.
        /// </summary>
        List<Framework.Android.ApnInfo> m_ApnList = new List<Framework.Android.ApnInfo>();
        string m_PreferredApn = String.Empty;
        object m_ApnListLock = new object();
        SimStatus m_Status;
        /// <summary>
        /// DateTime.MinValue in these stamps means never checked, so the next read always queries.
        /// </summary>
        DateTime m_LastStatusCheck = DateTime.MinValue;
        DateTime m_LastApnCheck = DateTime.MinValue;
        bool m_IsActiveDataSim = false;
        bool m_DataEnabled = true;
        DateTime m_LastDataEnabledCheck = DateTime.MinValue;
        ILogger m_Logger = IonLogger.GetInstance();
        CellularSimInfo m_Configuration;
        /// <summary>
        /// MCC/MNC change logging stays silent until UtcNow passes this stamp.
        /// </summary>
        DateTime m_EndTraceInhibitStamp = DateTime.MinValue;
        /// <summary>
        /// Single subscriber notified by UpdateStatusData when MCC/MNC changes or the eUICC flag
        /// was dirty.
        /// </summary>
        Action<AndroidSimInfo> m_OnSimChange;

        [Framework.Property(ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, ComponentAttributeName = "#.imei", ReadOnly = true)]
        public string Imei
        {
            get
            {
                // At most one GetSimInfo query per 5000 ms; the other status getters below share
                // this cache and stamp.
                UpdateStatusData();
                return m_Status.Imei;
            }
        }

        [Framework.Property(ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, ComponentAttributeName = "#.state", ReadOnly = true)]
        public SimState State
        {
            get
            {
                UpdateStatusData();
                return m_Status.State;
            }
        }

        [Framework.Property(ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, ComponentAttributeName = "#.simnumber", ReadOnly = true)]
        public string SimNumber
        {
            get
            {
                UpdateStatusData();
                return m_Status.SimNumber;
            }
        }

        [Framework.Property(ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, ComponentAttributeName = "#.mcc", ReadOnly = true)]
        public int Mcc
        {
            get
            {
                UpdateStatusData();
                return m_Status.Mcc;
            }
        }

        [Framework.Property(ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, ComponentAttributeName = "#.mnc", ReadOnly = true)]
        public string Mnc
        {
            get
            {
                UpdateStatusData();
                return m_Status.Mnc;
            }
        }

        [Framework.Property(ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, ComponentAttributeName = "#.apns", ReadOnly = true)]
        public string Apns
        {
            get
            {
                UpdateApnData();
                lock (m_ApnListLock)
                {
                    // Names come from the refreshed list, where duplicate names already carry a "
                    // Id" suffix; two "internet" entries with ids 3 and 7 give "internet
                    // 3,internet 7".
                    return string.Join(",", m_ApnList.Select(x => x.Name));
                }
            }
        }

        [Framework.Property(ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", MaxSize = 64, IsExportable = false, PossibleValues = nameof(Apns), IsPossibleValuesDynamic = true, ComponentAttributeName = "#.preferredapn")]
        public string PreferredApn
        {
            get
            {
                UpdateApnData();
                return m_PreferredApn;
            }
            set
            {
                // The name must match an entry in the cached list exactly, including any duplicate
                // suffix; an unknown name throws InvalidRangeException and nothing is sent to the
                // device.
                Framework.Android.ApnInfo info = null;
                lock (m_ApnListLock)
                {
                    info = m_ApnList.Where(x => string.Compare(x.Name, value) == 0).FirstOrDefault();
                }
                if (info == null) throw new Framework.InvalidRangeException();
                m_CmdManager.SetPreferredApn(m_Status.SimIndex, info.Id);
                // Clearing the stamp makes the next PreferredApn read fetch the device value
                // instead of the cached name.
                m_LastApnCheck = DateTime.MinValue;
            }
        }

        /// <summary>
        /// modifiedList must be non-null; change records for both APN properties are added even
        /// though nothing is compared here.
        /// </summary>
        public void ResetApn(List<Framework.Helpers.ConfigurationChangedInfo> modifiedList)
        {
            m_LastApnCheck = DateTime.MinValue;
            modifiedList.Add(GenerateApnsCCI());
            modifiedList.Add(GeneratePreferredApnCCI());
        }

        /// <summary>
        /// Reconciles the device APN list with the requested one by name and returns false if the
        /// SIM is not ready or any delete, update or create fails. A failed step is logged, and the
        /// remaining steps still run.
        /// </summary>
        public bool RefreshApns(IEnumerable<IApnInfo> apns, List<Framework.Helpers.ConfigurationChangedInfo> modifiedList)
        {
            bool ret = true;
            // Captured before the lock so the end of the method can tell whether the preferred APN
            // name moved.
            string origApn = m_PreferredApn;

            m_Logger.Log(TraceModule.GLOBAL, TraceLevel.VERBOSE, "RefreshApns for " + m_ComponentName);
            // The lock order this, then m_ApnListLock, matches UpdateApnData. The locks are
            // reentrant, so the nested UpdateApnData and PreferredApn setter calls on this thread
            // do not block.
            lock (this)
            lock (m_ApnListLock)
            {
                UpdateApnData();
                List<string> newApnNames = apns.Select(x => x.Name).ToList();
                List<string> currentApnNames = m_ApnList.Select(x => x.Name).ToList();
                // Set differences on names: current {A,B} and requested {B,C} remove A, add C, and
                // compare B field by field.
                var removedApnNames = currentApnNames.Except(newApnNames);
                List<Framework.Android.ApnInfo> removeApnList = m_ApnList.Where(x => removedApnNames.Contains(x.Name)).ToList();
                var addedApnNames = newApnNames.Except(currentApnNames);
                List<IApnInfo> addApnList = apns.Where(x => addedApnNames.Contains(x.Name)).ToList();
                // A shared name counts as changed when the Apn differs, or Proxy, Username or
                // Password differ under CompareString, or the Port differs after a requested 0 is
                // mapped to null.
                List<Tuple<Framework.Android.ApnInfo, IApnInfo>> changedApnList = currentApnNames.Intersect(newApnNames).Select(x => new Tuple<Framework.Android.ApnInfo, IApnInfo>(m_ApnList.First(y => y.Name == x), apns.First(y => y.Name == x)))
                    .Where(x => x.Item1.Apn != x.Item2.Apn || !CompareString(x.Item1.Proxy, x.Item2.Proxy) || x.Item1.Port != (x.Item2.Port == 0 ? null : (ushort?)x.Item2.Port) || !CompareString(x.Item1.Username, x.Item2.Username) || !CompareString(x.Item1.Password, x.Item2.Password)).ToList();
                // Reading State also refreshes the status cache, so readiness is checked against a
                // recent query.
                if (State == SimState.Ready)
                {
                    // Computed before the device calls, so a failed call still triggers the wait
                    // and change records.
                    bool changed = removeApnList.Count > 0 || changedApnList.Count > 0 || addApnList.Count > 0;
                    m_Logger.Log(TraceModule.GLOBAL, TraceLevel.VERBOSE, "Added " + addApnList.Count + " " + String.Join(",", addApnList.Select(x => "'" + x.Name + "'")));
                    m_Logger.Log(TraceModule.GLOBAL, TraceLevel.VERBOSE, "Removed " + removeApnList.Count + " " + String.Join(",", removeApnList.Select(x => "'" + x.Name + "'")));
                    m_Logger.Log(TraceModule.GLOBAL, TraceLevel.VERBOSE, "Changed " + changedApnList.Count + " " + String.Join(",", changedApnList.Select(x => "'" + x.Item1.Name + "'")));

                    // Deletes run first, then updates, then creates, so an APN whose name was
                    // removed is gone before entries are added.
                    removeApnList.ForEach(x =>
                    {
                        m_Logger.Log(TraceModule.GLOBAL, TraceLevel.DEBUG, string.Format("Deleting APN {0} (ID: {1})", x.Name, x.Id));
                        if (!m_CmdManager.DeleteApn(x.Id))
                        {
                            ret = false;
                            m_Logger.Log(TraceModule.GLOBAL, TraceLevel.ERROR, string.Format("Error removing APN {0} (ID: {1})", x.Name, x.Id));
                        }
                    });
                    changedApnList.ForEach(x =>
                    {
                        m_Logger.Log(TraceModule.GLOBAL, TraceLevel.DEBUG, string.Format("Updating APN {0} (ID: {1})", x.Item1.Name, x.Item1.Id));
                        // The existing device Id is kept so the entry is updated in place with the
                        // requested values.
                        var info = new Framework.Android.ApnInfo()
                        {
                            Id = x.Item1.Id,
                            Name = x.Item2.Name,
                            Apn = x.Item2.Apn,
                            Proxy = x.Item2.Proxy,
                            Port = x.Item2.Port == 0 ? null : (ushort?)x.Item2.Port,
                            Username = x.Item2.Username,
                            Password = x.Item2.Password
                        };
                        if (!m_CmdManager.UpdateApn(info))
                        {
                            ret = false;
                            m_Logger.Log(TraceModule.GLOBAL, TraceLevel.ERROR, string.Format("Error Updating APN {0} (ID: {1})", x.Item1.Name, x.Item1.Id));
                        }
                    });
                    addApnList.ForEach(x =>
                    {
                        m_Logger.Log(TraceModule.GLOBAL, TraceLevel.DEBUG, "Adding APN " + x.Name);
                        var info = new ApnCreateInfo()
                        {
                            SimId = m_Status.SimIndex,
                            Name = x.Name,
                            Apn = x.Apn,
                            Proxy = x.Proxy,
                            Port = x.Port == 0 ? null : (ushort?)x.Port,
                            Username = x.Username,
                            Password = x.Password,
                            Mcc = (ushort)Mcc,
                            Mnc = Mnc
                        };
                        if (!m_CmdManager.CreateApn(info))
                        {
                            ret = false;
                            m_Logger.Log(TraceModule.GLOBAL, TraceLevel.ERROR, "Error Adding APN " + x.Name);
                        }
                    });
                    if (changed)
                    {
                        // wait for change to take effect
                        int tc = Environment.TickCount;
                        // Polls every 250 ms for up to 10000 ms, clearing the stamp each time,
                        // until the first requested name shows up in the device list; with an
                        // empty request the loop makes one pass.
                        do
                        {
                            // sleep then poll til api returns new data
                            System.Threading.Thread.Sleep(250);
                            m_LastApnCheck = DateTime.MinValue;
                            UpdateApnData();
                        } while (Environment.TickCount - tc < 10000 && apns.Any() && !m_ApnList.Any(x => string.Compare(x.Name, apns.First().Name) == 0));
                    }
                    // If the device has no preferred APN, the first requested name is tried. An
                    // InvalidRangeException from the setter is swallowed, for example when
                    // duplicates gave the device entry a suffixed name.
                    if (string.IsNullOrWhiteSpace(m_PreferredApn) && apns.Count() > 0)
                    {
                        changed = true;
                        try
                        {
                            PreferredApn = apns.First().Name;
                        }
                        catch (Framework.InvalidRangeException) { }
                        m_LastApnCheck = DateTime.MinValue;
                    }
                    if (changed && modifiedList != null)
                    {
                        modifiedList.Add(GenerateApnsCCI());
                        // Reading PreferredApn here refreshes it, so a preferred change record is
                        // added only when the device name differs from the name cached at entry.
                        if (PreferredApn != origApn) modifiedList.Add(GeneratePreferredApnCCI());

                    }
                }
                else
                {
                    m_Logger.Log(TraceModule.GLOBAL, TraceLevel.ERROR, "Trying to add an APN when no SIM detected");
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Only when the name differs does it write and add a change record; an unknown name throws
        /// InvalidRangeException from the setter before anything is added.
        /// </summary>
        public void SetPreferedApn(string name, List<Framework.Helpers.ConfigurationChangedInfo> modifiedList)
        {
            if (PreferredApn != name)
            {
                PreferredApn = name;
                modifiedList.Add(GeneratePreferredApnCCI());
            }
        }

        /// <summary>
        /// The flag is only what the caller last passed; IsActiveDataSim never queries the device.
        /// </summary>
        public void UpdateActiveDataSim(bool isDefault)
        {
            m_IsActiveDataSim = isDefault;
        }

        [Framework.Property(ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, ComponentAttributeName = "#.carrier", ReadOnly = true)]
        public string Carrier
        {
            get
            {
                UpdateStatusData();
                return m_Status.Carrier;
            }
        }

        [Framework.Property(ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, ComponentAttributeName = "#.imsi", ReadOnly = true)]
        public string Imsi
        {
            get
            {
                UpdateStatusData();
                return m_Status.Imsi;
            }
        }

        [Framework.Property(ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = true, ComponentAttributeName = "#.dataenabled")]
        public bool DataEnabled
        {
            get
            {
                UpdateDataEnabledData();
                return m_DataEnabled;
            }
            set
            {
                // Writes straight to the device, then clears the stamp so the next read goes back
                // through UpdateDataEnabledData to the manager.
                m_CmdManager.SetDataEnable(m_Status.SimIndex, value);
                m_LastDataEnabledCheck = DateTime.MinValue;
            }
        }

        [Framework.Property(ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = true, ComponentAttributeName = "#.dataroamingenabled")]
        public bool DataRoamingEnabled
        {
            get
            {
                UpdateStatusData();
                return m_Status.IsDataRoamingEnabled;
            }
            set
            {
                // Clearing the status stamp makes the next status read query again, which
                // refreshes every status-based property along with roaming.
                m_CmdManager.SetDataRoamingEnable(m_Status.SimIndex, value);
                m_LastStatusCheck = DateTime.MinValue;
            }
        }

        [Framework.Property(ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, ComponentAttributeName = "#.assumeioneuicc")]
        public bool AssumeIonEUICC
        {
            get
            {
                // Held in the configuration entry; the setter does not persist it, and that is
                // left to Persist.
                return Convert.ToBoolean(m_Configuration["AssumeIonEUICC"]);
            }
            set
            {
                m_Configuration["AssumeIonEUICC"] = value;
                // The dirty flag makes the next UpdateStatusData skip the 5000 ms window and fire
                // the change callback, even if MCC/MNC are unchanged.
                m_AssumedEuiccDirty = true;
            }
        }

        [Framework.Property(ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, ComponentAttributeName = "#.datastate", ReadOnly = true)]
        public DataState DataState
        {
            get
            {
                UpdateStatusData();
                return m_Status.DataState;
            }
        }

        [Framework.Property(ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false, ComponentAttributeName = "#.isactivedatasim", ReadOnly = true)]
        public bool IsActiveDataSim
        {
            get
            {
                return m_IsActiveDataSim;
            }
        }

        /// <summary>
        /// Returns the cached status after a possible refresh, the same object the getters read.
        /// </summary>
        public SimStatus GetStatus()
        {
            UpdateStatusData();
            return m_Status;
        }

        /// <summary>
        /// Unlike the other status properties, this reads m_Status without refreshing.
        /// </summary>
        public int SimIndex
        {
            get
            {
                return m_Status.SimIndex;
            }
        }

        /// <summary>
        /// Set when LoadConfiguration creates a new entry; the constructor then applies defaults
        /// and treats the slot as a SIM change.
        /// </summary>
        bool m_FromDefault = false;
        private void LoadConfiguration()
        {
            // Looks for the entry whose unique id is the one-based slot. If there is none, it
            // creates one, seeds PreviousSimId and AssumeIonEUICC from the entry with id "-1", and
            // persists it at once.
            var cfgs = Configuration.RetrieveList<CellularSimInfo>("CellularSim", false);
            var cfg = cfgs.Where(x => x.GetUniqueIdInt() == (m_Instance + 1)).FirstOrDefault();
            if (cfg == null)
            {
                m_FromDefault = true;
                var defCfg = cfgs.Where(x => x.UniqueId == "-1").FirstOrDefault();
                cfg = Configuration.CreateNew((m_Instance + 1).ToString(), "CellularSim", typeof(CellularSimInfo)) as CellularSimInfo;
                cfg["PreviousSimId"] = defCfg["PreviousSimId"];
                cfg["AssumeIonEUICC"] = defCfg["AssumeIonEUICC"];
                cfg.Persist();
            }
            m_Configuration = cfg;
        }

        /// <summary>
        /// Each assignment goes through the property setters, so data and roaming are written to
        /// the device at once. Both start off, two specific board type and OEM pairs turn data on,
        /// and the second also turns roaming on. AssumeIonEUICC is true only when there is no OEM
        /// id.
        /// </summary>
        private void UpdateDefaultValues(SimDefaultCfgInfo defaultInfo)
        {
            DataRoamingEnabled = false;
            // Cleared here, but the AssumeIonEUICC assignment below sets it again, so defaults
            // always end with the flag dirty.
            m_AssumedEuiccDirty = false;
            DataEnabled = false;
            if (defaultInfo.BoardType == Framework.BoardInfoBoardType.Plus && defaultInfo.Oem == Framework.BoardInfoOemId.CyvaRel_Plus)
            {
                DataEnabled = true;
            }
            else if (defaultInfo.BoardType == Framework.BoardInfoBoardType.CyvaRel2 && defaultInfo.Oem == Framework.BoardInfoOemId.CyvaRel_2)
            {
                DataEnabled = true;
                DataRoamingEnabled = true;
            }
            if (defaultInfo.Oem == Framework.BoardInfoOemId.None)
            {
                AssumeIonEUICC = true;
            }
            else
            {
                AssumeIonEUICC = false;
            }
        }

        private void UpdateStatusData()
        {
            lock (this)
            {
                // The dirty flag is read and cleared under the lock, so only one refresh acts on a
                // given set of the flag.
                bool newCheck = m_AssumedEuiccDirty;
                m_AssumedEuiccDirty = false;

                DateTime now = DateTime.UtcNow;
                if ((now - m_LastStatusCheck).TotalMilliseconds > STATUS_DATA_DURATION || newCheck)
                {
                    var results = m_CmdManager.GetSimInfo();
                    // If the manager returns no entry for this slot, m_Status and the stamp stay
                    // as they were, so the next read tries again.
                    if (results.Count > m_Status.SimIndex)
                    {
                        bool changedMccMnc = false;
                        var updStatus = results[m_Status.SimIndex];
                        if ((m_Status.Mcc != updStatus.Mcc || m_Status.Mnc != updStatus.Mnc) || newCheck)
                        {
                            // The log line is skipped while inhibited, but changedMccMnc is still
                            // set and the callback still fires.
                            if (now > m_EndTraceInhibitStamp) m_Logger.Log(TraceModule.GLOBAL, TraceLevel.INFO, "SIM MCC/MNC changed for " + m_ComponentName + " (eUICC dirty " + newCheck + ") " + m_Status.Mcc + "/" + m_Status.Mnc + " -> " + updStatus.Mcc + "/" + updStatus.Mnc);
                            changedMccMnc = true;
                        }
                        m_Status = updStatus;
                        m_LastStatusCheck = now;
                        if (changedMccMnc || newCheck)
                        {
                            // The callback runs while this object's lock is held.
                            m_OnSimChange?.Invoke(this);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Equals the one-based slot, because LoadConfiguration selects or creates the entry with
        /// that unique id.
        /// </summary>
        public int Id
        {
            get
            {
                return Convert.ToInt32(m_Configuration.UniqueId);
            }
        }

        /// <summary>
        /// ISimCard members with fixed values; assignments are accepted and discarded.
        /// </summary>
        public string DeviceGuid
        {
            get
            {
                return String.Empty;
            }
            set
            {
                // don't do anything
            }
        }

        public bool Enabled
        {
            get
            {
                return true;
            }
            set
            {
                // don't do anything
            }
        }

        public bool IsInternal
        {
            get
            {
                return true;
            }
            set
            {
                // don't do anything
            }
        }

        /// <summary>
        /// Called before an expected SIM restart so its MCC/MNC churn stays out of the log for
        /// 15000 ms.
        /// </summary>
        public void InhibitSimRebootTrace()
        {
            m_EndTraceInhibitStamp = DateTime.UtcNow.AddMilliseconds(TRACE_INHIBIT_DURATION);
        }

        /// <summary>
        /// Replaces any earlier callback, and passing null stops notifications.
        /// </summary>
        public void SetOnSimInfoChangeCallback(Action<AndroidSimInfo> onSimChange)
        {
            m_OnSimChange = onSimChange;
        }

        public void CleanUpComponents()
        {
            // Removes this component by the name built in the constructor.
            ServiceManager.GetInstance().RemoveComponent(m_ComponentName, true);
        }

        /// <summary>
        /// Writes the named configuration properties, including AssumeIonEUICC and PreviousSimId,
        /// through the configuration entry.
        /// </summary>
        public List<PropertyDescription> Persist(Framework.PropertyNameList propertyNames)
        {
            return m_Configuration.Persist(propertyNames);
        }

        private void UpdateApnData()
        {
            lock (this)
            {
                DateTime now = DateTime.UtcNow;
                // Within 5000 ms of the last fetch the cached list and preferred name are kept;
                // callers force a fetch by setting m_LastApnCheck to MinValue.
                if ((now - m_LastApnCheck).TotalMilliseconds > STATUS_DATA_DURATION)
                {
                    lock (m_ApnListLock)
                    {
                        m_ApnList = m_CmdManager.GetApn(m_Status.SimIndex);
                        // Groups are copied into a list before any rename, and every member of a
                        // duplicated name gets " " plus its Id, so "internet" with ids 3 and 7
                        // becomes "internet 3" and "internet 7".
                        new List<IGrouping<string, Framework.Android.ApnInfo>>(m_ApnList.GroupBy(x => x.Name).Where(g => g.Count() > 1)).ForEach(x =>
                        {
                            foreach (var info in x)
                            {
                                info.Name = info.Name + " " + info.Id;
                            }

                        });
                        m_LastApnCheck = now;
                        // The preferred entry is found by Id after renaming, so its name carries
                        // the suffix when duplicated; if no Id matches, the name is empty.
                        int preferredId = m_CmdManager.GetPreferredApn(m_Status.SimIndex);
                        var preferredName = m_ApnList.Where(x => x.Id == preferredId).Select(x => x.Name).FirstOrDefault();
                        m_PreferredApn = String.IsNullOrWhiteSpace(preferredName) ? String.Empty : preferredName;
                    }
                }
            }
        }

        private void UpdateDataEnabledData()
        {
            lock (this)
            {
                DateTime now = DateTime.UtcNow;
                // Queries the manager when the stamp is more than 5000 ms old; the DataEnabled
                // setter clears the stamp so the next read queries.
                if ((now - m_LastDataEnabledCheck).TotalMilliseconds > STATUS_DATA_DURATION)
                {
                    m_DataEnabled = m_CmdManager.GetDataEnable(m_Status.SimIndex);
                }
            }
        }

        /// <summary>
        /// Change record for Apns, tied to this instance and attribute name m_ComponentName plus
        /// ".apns".
        /// </summary>
        private Framework.Helpers.ConfigurationChangedInfo GenerateApnsCCI()
        {
            return new Framework.Helpers.ConfigurationChangedInfo()
            {
                Instance = this,
                PropInfo = this.GetType().GetProperty(nameof(Apns)),
                AttributeName = m_ComponentName + ".apns",
                PropertyName = nameof(Apns)
            };
        }
        /// <summary>
        /// Change record for PreferredApn, built the same way with the ".preferredApn" suffix.
        /// </summary>
        private Framework.Helpers.ConfigurationChangedInfo GeneratePreferredApnCCI()
        {
            return new Framework.Helpers.ConfigurationChangedInfo()
            {
                Instance = this,
                PropInfo = this.GetType().GetProperty(nameof(PreferredApn)),
                AttributeName = m_ComponentName + ".preferredApn",
                PropertyName = nameof(PreferredApn)
            };
        }
        /// <summary>
        /// Treats null, empty and whitespace-only as the same value. Null vs "  " is equal, null vs
        /// "x" is not, and two non-blank strings use exact, case-sensitive equality.
        /// </summary>
        private bool CompareString(string left, string right)
        {
            bool equal = false;
            bool nullLeft = String.IsNullOrWhiteSpace(left);
            bool nullRight = String.IsNullOrWhiteSpace(right);
            if (nullLeft && nullRight) equal = true;
            else if (!nullLeft && !nullRight)
            {
                equal = left == right;
            }
            return equal;
        }

        /// <summary>
        /// Set by the AssumeIonEUICC setter and consumed by UpdateStatusData to force a refresh and
        /// a change callback.
        /// </summary>
        bool m_AssumedEuiccDirty = false;


    }
}
