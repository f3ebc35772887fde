/*
 * Presents one SIM of a Windows mobile broadband interface as an ISimCard and a registered
 * component. Most values are fetched from WindowsMbnHelper on each property read, keyed by the
 * interface name given to the constructor. State, the data flags and the identity properties
 * return fixed values instead. The only state that changes after construction is the
 * active-data-SIM flag, set through UpdateActiveDataSim. The APN-editing members and persistence
 * do nothing.
 */
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using Data = Ion.Services.Core.Data;

namespace Ion.Services.Core.Cellular
{
    public class WindowsSimInfo : Framework.Service.ApiObject, Framework.IDataObject, Ion.Framework.IApiComponent, ISimCard
    {
        public int Id
        {
            get
            {
                // A Windows SIM has no stored configuration, so the id is instance + 1, as in the
                // component name and the UniqueId of an Android SIM's configuration.
                return m_Instance + 1;
            }
        }
        /// <summary>
        /// DeviceGuid, Enabled and IsInternal return constants and ignore assignments.
        /// </summary>
        public string DeviceGuid
        {
            get
            {
                return string.Empty;
            }
            set
            {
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
            }
        }

        #region ILifecycle implementation
        private Data.CellularSimInfo m_Configuration;
        /// <summary>
        /// Zero-based index: SimIndex returns it unchanged, while Id and the component name add
        /// one.
        /// </summary>
        private int m_Instance;
        /// <summary>
        /// Stays false until UpdateActiveDataSim is called.
        /// </summary>
        private bool m_IsDefault;
        private Ion.Framework.Logging.ILogger m_Logger = Ion.Framework.Logging.IonLogger.GetInstance();
        private string m_MbnInterfaceName = "";

        /// <summary>
        /// The component name counts from one, so parent "x" with instance 0 becomes "x.sim_1".
        /// </summary>
        public WindowsSimInfo(string parentComponent, int instance, string interfaceName) : base(0, string.Format("{0}.sim_{1}", parentComponent, instance + 1), false)
        {
            m_Instance = instance;
            m_MbnInterfaceName = interfaceName;

            AddPropertyRegInfo("Imei");
            AddPropertyRegInfo("State");
            AddPropertyRegInfo("SimNumber");
            AddPropertyRegInfo("Mcc");
            AddPropertyRegInfo("Mnc");
            AddPropertyRegInfo("Carrier");
            AddPropertyRegInfo("Imsi");
            AddPropertyRegInfo("PreferredApn");
            AddPropertyRegInfo("DataEnabled");
            AddPropertyRegInfo("DataState");
            AddPropertyRegInfo("IsActiveDataSim");
            AddPropertyRegInfo("DataRoamingEnabled");

            // Registration runs after every property name has been added.
            Ion.Framework.Core.ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.imei", ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string Imei
        {
            get
            {
                // Each read queries the helper again; nothing is cached in this class.
                return WindowsMbnHelper.GetInterfaceImei(m_MbnInterfaceName);
            }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.state", ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public Framework.Android.SimState State
        {
            get
            {
                return Framework.Android.SimState.Ready; // we do not have any more information
            }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.simnumber", ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string SimNumber
        {
            get
            {
                return WindowsMbnHelper.GetInterfaceSimNumber(m_MbnInterfaceName);
            }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.mcc", ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public int Mcc
        {
            get
            {
                // int.Parse drops leading zeros, so "001" reads as 1. A non-numeric string throws
                // FormatException, and because GetStatus reads Mcc, that exception also leaves
                // GetStatus.
                return int.Parse(WindowsMbnHelper.GetInterfaceMcc(m_MbnInterfaceName));
            }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.mnc", ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]

        public string Mnc
        {
            get
            {
                // Kept as a string, so leading zeros such as "01" survive.
                return WindowsMbnHelper.GetInterfaceMnc(m_MbnInterfaceName);
            }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.apns", ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string Apns
        {
            get
            {
                // Looks up the default profile name first and asks for that profile's APNs. The
                // names are joined with commas, so "a" and "b" give "a,b", and an empty list gives
                // an empty string.
                var lst = WindowsMbnHelper.GetInterfaceApns(m_MbnInterfaceName, WindowsMbnHelper.GetInterfaceDefaultProfileName(m_MbnInterfaceName));
                return string.Join(",", lst);
            }
        }

        /// <summary>
        /// Names Apns as its source of possible values and marks that list as dynamic.
        /// </summary>
        [Ion.Framework.Property(ComponentAttributeName = "#.preferredapn", ReadOnly = true, PossibleValues = "Apns", IsPossibleValuesDynamic = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]

        public string PreferredApn
        {
            get
            {
                return WindowsMbnHelper.GetInterfacePreferredApn(m_MbnInterfaceName, WindowsMbnHelper.GetInterfaceDefaultProfileName(m_MbnInterfaceName));
            }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.carrier", ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string Carrier
        {
            get
            {
                return WindowsMbnHelper.GetInterfaceCarrier(m_MbnInterfaceName);
            }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.imsi", ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string Imsi
        {
            get
            {
                // Like PreferredApn, this is queried for the default profile, which is looked up
                // on every read.
                return WindowsMbnHelper.GetInterfaceImsi(m_MbnInterfaceName, WindowsMbnHelper.GetInterfaceDefaultProfileName(m_MbnInterfaceName));
            }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.dataenabled", ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]

        public bool DataEnabled
        {
            get
            {
                // DataEnabled, DataRoamingEnabled and AssumeIonEUICC return true, and DataState
                // returns Connected, whatever the helper would report.
                return true;
            }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.dataroamingenabled", ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]

        public bool DataRoamingEnabled
        {
            get
            {
                return true;
            }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.assumeioneuicc", ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]

        public bool AssumeIonEUICC
        {
            get
            {
                return true;
            }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.datastate", ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public Framework.Android.DataState DataState
        {
            get
            {
                return Framework.Android.DataState.Connected;
            }
        }

        [Ion.Framework.Property(ComponentAttributeName = "#.isactivedatasim", ReadOnly = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public bool IsActiveDataSim
        {
            get
            {
                // Reflects only the most recent UpdateActiveDataSim call.
                return m_IsDefault;
            }
        }
        #endregion

        #region ISimCard Implementation
        public int SimIndex
        {
            get { return m_Instance; }
        }

        public Framework.Android.SimStatus GetStatus()
        {
            // Each initializer calls a getter in turn, so a failure in any one of them, such as
            // parsing Mcc, fails the whole call. Apns and PreferredApn are not part of the
            // snapshot.
            return new Framework.Android.SimStatus
            {
                SimIndex = SimIndex,
                Imei = Imei,
                State = State,
                Mcc = Mcc,
                Mnc = Mnc,
                SimNumber = SimNumber,
                Imsi = Imsi,
                Carrier = Carrier,
                DataState = DataState,
                IsDataRoamingEnabled = DataRoamingEnabled
            };
        }

        /// <summary>
        /// modifiedList is left unchanged.
        /// </summary>
        public void ResetApn(List<Framework.Helpers.ConfigurationChangedInfo> modifiedList)
        {
            // not implemented
        }

        /// <summary>
        /// The apns argument is ignored and modifiedList is left unchanged.
        /// </summary>
        public bool RefreshApns(IEnumerable<Common.IApnInfo> apns, List<Framework.Helpers.ConfigurationChangedInfo> modifiedList)
        {
            // not implemented
            return false; // no SIM restart required
        }

        /// <summary>
        /// Does nothing; PreferredApn keeps reading the helper's value.
        /// </summary>
        public void SetPreferedApn(string name, List<Framework.Helpers.ConfigurationChangedInfo> modifiedList)
        {
        }

        /// <summary>
        /// The flag is only stored here; IsActiveDataSim reports it.
        /// </summary>
        public void UpdateActiveDataSim(bool isDefault)
        {
            m_IsDefault = isDefault;
        }

        public void InhibitSimRebootTrace()
        {
            // do nothing
        }

        /// <summary>
        /// Removes the component under ComponentName, the name built in the constructor.
        /// </summary>
        public void CleanUpComponents()
        {
            ServiceManager.GetInstance().RemoveComponent(ComponentName, true);
        }

        #region TaskConfigurationPayload

        public List<Framework.Service.PropertyDescription> Persist(Framework.PropertyNameList propertyNames)
        {
            // Returns null rather than an empty list, so callers get no property descriptions.
            return null;
        }

        /// <summary>
        /// Nothing is stored for a SIM (its values are read live), so there is nothing to remove.
        /// </summary>
        public bool Remove()
        {
            return true;
        }

        #endregion
        #endregion
    }
}
