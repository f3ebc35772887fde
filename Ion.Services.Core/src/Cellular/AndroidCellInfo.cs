/*
 * Exposes the cellular modem's state as registered component properties: enabled flag, radio type,
 * operator, signal quality and level, data connection and IP address. The constructor checks the
 * modem's AT-command settings, switches it to data-centric mode with a reset if they differ, and
 * then registers the properties with the ServiceManager. Most getters read through
 * UpdateStatusData, which caches one GetCellInfo and GetLteEnable result for 5000 ms under a lock
 * on this instance. Setting Enabled runs on a pool thread, and changes to status or IP address are
 * announced through a "Configuration/ConfigurationChanged" event carrying a ChangedList.
 */
using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Net;
using CellType = Ion.Framework.Android.CellType;
using Ion.Services.Core.Common;

namespace Ion.Services.Core.Cellular
{
    class AndroidCellInfo : ApiObject, ICellInfo, IApiComponent
    {
        /// <summary>
        /// Cache lifetime for UpdateStatusData; the test is strictly greater, so data is refreshed
        /// only when more than 5000 ms have passed since the last query.
        /// </summary>
        private const long STATUS_DATA_DURATION = 5000; //msecs
        private CmdSystemManager m_CmdManager;
        private CellStatus m_Status;

        /// <summary>
        /// MinValue makes the next UpdateStatusData query the modem, because now minus MinValue is
        /// far beyond 5000 ms; the Enabled setter writes MinValue again to force a refresh.
        /// </summary>
        private DateTime m_LastStatusCheck = DateTime.MinValue;
        /// <summary>
        /// Overwritten by the UpdateStatusData call in the constructor, so this initial value is
        /// not what a first Enabled read returns.
        /// </summary>
        private bool m_LastEnabled = true;

        IThreadManager m_ThMgr = ThreadManager.GetInstance();
        private IList<ISimCard> m_Sims;
        /// <summary>
        /// IPAddress.None stands in for "no address", so Equals in UpdateIpAddress and ToString in
        /// IpAddresss never run on null.
        /// </summary>
        private IPAddress m_IpAddress = IPAddress.None;

        public AndroidCellInfo(string parentComponent, CmdSystemManager cmdManager, IList<ISimCard> sims)
            : base(0, parentComponent + ".cellular", false)
        {
            {
                m_CmdManager = cmdManager;
                m_Sims = sims;
                // m_CmdManager must be assigned first, since this call queries it; it fills
                // m_Status before any getter can run.
                UpdateStatusData();

                var l = IonLogger.GetInstance();
                l.Log(TraceModule.TraceMedia, TraceLevel.TraceNotice, "AndroidCellInfo Checking radio mode");

                var ues = AtCmdHelper.GetUeUsage();
                var ims = AtCmdHelper.GetImsEnable();
                var sms = AtCmdHelper.GetSmsMandatory();

                // Only this exact combination counts as already configured; any other mix rewrites
                // all three settings and resets the modem.
                if (ues == true && ims == false && sms == false)
                {
                    // modem is configured for data centric mode
                }
                else
                {
                    l.Log(TraceModule.TraceMedia, TraceLevel.TraceInfo, "AndroidCellInfo Putting device in Data centric mode");
                    AtCmdHelper.SetUeUsage(true);
                    AtCmdHelper.SetImsEnable(false);
                    AtCmdHelper.SetSmsMandatory(false);
                    l.Log(TraceModule.TraceMedia, TraceLevel.TraceInfo, "AndroidCellInfo Resetting modem");
                    AtCmdHelper.ResetModem();
                    // Blocks the constructor for 2 seconds after the reset before property
                    // registration continues.
                    System.Threading.Thread.Sleep(2000);
                }

                // Each name must match a public property here, because the registration works from
                // these property names.
                AddPropertyRegInfo(nameof(Enabled));
                AddPropertyRegInfo(nameof(Connected));
                AddPropertyRegInfo(nameof(ConnectedToInternet));
                AddPropertyRegInfo(nameof(Type));
                AddPropertyRegInfo(nameof(Operator));
                AddPropertyRegInfo(nameof(SignalQuality));
                AddPropertyRegInfo(nameof(SignalLevel));
                AddPropertyRegInfo(nameof(IpAddresss));

                // Runs after all properties are added, so the registration sees the full set.
                ServiceManager.GetInstance().RegisterComponentAttributes(this);
            }
        }

        /// <summary>
        /// Null is stored as IPAddress.None, and the event fires only when the stored value
        /// actually changes; for example, passing null while the value is already None fires
        /// nothing.
        /// </summary>
        public void UpdateIpAddress(IPAddress newAddress)
        {
            IPAddress oldValue = m_IpAddress;

            if (newAddress != null)
                m_IpAddress = newAddress;
            else
                m_IpAddress = IPAddress.None;

            if (!m_IpAddress.Equals(oldValue))
            {
                List<ConfigurationChangedInfo> changedList = new List<ConfigurationChangedInfo>();
                ConfigurationChangedInfo info;

                //New Value
                info = new ConfigurationChangedInfo();
                info.Instance = this;
                // The property is looked up by reflection using nameof, so a rename keeps this
                // entry and the property in step.
                info.PropInfo = GetType().GetProperty(nameof(IpAddresss));
                info.AttributeName = ComponentName + ".ipaddress";
                info.PropertyName = nameof(IpAddresss);
                changedList.Add(info);

                EventManagerArgs eventArgs = new EventManagerArgs(m_ComponentName);
                eventArgs["ChangedList"] = changedList;
                EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", eventArgs);
            }
        }

        [Property(ComponentAttributeName = "#.enabled", ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = true)]
        public bool Enabled
        {
            get
            {
                // Returns the cached LTE flag, refreshed at most once per STATUS_DATA_DURATION.
                UpdateStatusData();
                return m_LastEnabled;
            }
            set
            {
                // The setter returns at once; the 2-second wait and the LTE change run later on a
                // system pool thread named "CellEnable".
                m_ThMgr.GetPoolThread(m_ThMgr.SystemThreadPoolId, "CellEnable", (ThreadStart)delegate
                {
                    Thread.Sleep(2000);
                    m_CmdManager.SetLteEnable(value);
                    // Forces the next status read to query the modem instead of returning data
                    // cached before the change.
                    m_LastStatusCheck = DateTime.MinValue;
                    if (value)
                    {
                        // Polls up to 5 times at 2-second intervals, so at most about 10 extra
                        // seconds, while the type is still Unknown; each pass clears the timestamp
                        // so UpdateStatusData really re-queries.
                        int i = 5;
                        while (m_Status.Type == CellType.Unknown && i > 0)
                        {
                            Thread.Sleep(2000);
                            i--;
                            m_LastStatusCheck = DateTime.MinValue;
                            UpdateStatusData();
                        }
                        // FIRE CONFIG CHANGE ON STATUS PROPS
                        List<ConfigurationChangedInfo> changedList = new List<ConfigurationChangedInfo>();
                        // The event lists Type, Operator, SignalQuality and SignalLevel whether or
                        // not the loop saw a known type; disabling fires no event, and Enabled
                        // itself is never listed.
                        ConfigurationChangedInfo info;

                        //New Value
                        info = new ConfigurationChangedInfo
                        {
                            Instance = this,
                            PropInfo = GetType().GetProperty(nameof(Type)),
                            AttributeName = m_ComponentName + ".type",
                            PropertyName = nameof(Type)
                        };
                        changedList.Add(info);

                        //New Value
                        info = new ConfigurationChangedInfo
                        {
                            Instance = this,
                            PropInfo = GetType().GetProperty(nameof(Operator)),
                            AttributeName = m_ComponentName + ".operator",
                            PropertyName = nameof(Operator)
                        };
                        changedList.Add(info);

                        //New Value
                        info = new ConfigurationChangedInfo
                        {
                            Instance = this,
                            PropInfo = GetType().GetProperty(nameof(SignalQuality)),
                            AttributeName = m_ComponentName + ".signalquality",
                            PropertyName = nameof(SignalQuality)
                        };
                        changedList.Add(info);

                        //New Value
                        info = new ConfigurationChangedInfo
                        {
                            Instance = this,
                            PropInfo = GetType().GetProperty(nameof(SignalLevel)),
                            AttributeName = m_ComponentName + ".signallevel",
                            PropertyName = nameof(SignalLevel)
                        };
                        changedList.Add(info);
                        EventManagerArgs eventArgs = new EventManagerArgs(m_ComponentName);
                        eventArgs["ChangedList"] = changedList;
                        EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", eventArgs);

                    }
                }, true, null);
            }
        }

        [Property(ComponentAttributeName = "#.connected", ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", ReadOnly = true, IsExportable = false)]
        public bool Connected
        {
            get
            {
                // Reads the field once into a local, so the null check and the Any call use the
                // same list.
                var sims = m_Sims;
                if (sims == null)
                    return false;
                // True when at least one SIM reports a connected data state; an empty list gives
                // false.
                return sims.Any(x => x.DataState == DataState.Connected);
            }
        }
        [Property(ComponentAttributeName = "#.connectedtointernet", ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", ReadOnly = true, IsExportable = false)]
        public bool ConnectedToInternet => false;

        [Property(ComponentAttributeName = "#.type", ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public Ion.Framework.CellType Type
        {
            get
            {
                UpdateStatusData();
                // Converts between the two CellType enums by numeric value, so their members must
                // share values.
                return (Ion.Framework.CellType)m_Status.Type;
            }
        }

        [Property(ComponentAttributeName = "#.operator", ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string Operator
        {
            get
            {
                UpdateStatusData();
                return m_Status.Operator;
            }
        }

        [Property(ComponentAttributeName = "#.signalquality", ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public SignalQuality SignalQuality
        {
            get
            {
                UpdateStatusData();
                return m_Status.SignalQuality;
            }
        }

        /// <summary>
        /// Reports the cached dBm value from the last modem query.
        /// </summary>
        [Property(ComponentAttributeName = "#.signallevel", MeasuringUnit = "dBm", ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public int SignalLevel
        {
            get
            {
                UpdateStatusData();
                return m_Status.SignalDbmLevel;
            }
        }

        [Property(ComponentAttributeName = "#.ipaddress", ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string IpAddresss
        {
            get
            {
                return m_IpAddress.ToString();
            }
        }

        /// <summary>
        /// Refreshes m_Status and m_LastEnabled together when the cache has expired; for example,
        /// with a query at time t, a read at t+3 s returns cached data, while one at t+6 s queries
        /// again. The lock keeps concurrent getters from querying at the same time.
        /// </summary>
        private void UpdateStatusData()
        {
            lock (this)
            {
                DateTime now = DateTime.UtcNow;
                if ((now - m_LastStatusCheck).TotalMilliseconds > STATUS_DATA_DURATION)
                {
                    m_Status = m_CmdManager.GetCellInfo();
                    m_LastEnabled = m_CmdManager.GetLteEnable();
                    m_LastStatusCheck = now;
                }
            }
        }
    }
}
