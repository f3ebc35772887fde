/*
 * Serves the system service's property reads, writes and saves, plus a set of device controls.
 * Reads patch board-detection entries with a live check through the CPU manager. Writes run a
 * chain of network validators, store the values through the base class while NTP restarts are
 * suspended, then act on what changed: reboot rescheduling, an APN refresh, a
 * streaming-configuration event and delayed change notices. Saves also persist the cellular data
 * plan, carriers, APNs and SIM cards, and property lookup sends keys under
 * system.networkinterface_N to the matching object in m_NetIfList. The caller's binding info, read
 * from the call context under "tid", controls board-bound access and when audits are deferred.
 * Other members cover Android network and sound switches, MAC addresses, a process-liveness check,
 * temperature health, and clock properties whose source depends on the board family.
 */
using Ion.Framework.Android;
using System;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.ServiceProcess;
using System.Threading;
using Ion.Framework.Service;
using Ion.Framework.Logging;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using Ion.Services.Core.Data;
using System.Diagnostics;
using Ion.Framework;
using Ion.Services.Core.Common;
using Ion.Services.Core.Cellular;
using TraceLevel = Ion.Framework.Logging.TraceLevel;

namespace Ion.Services.Core
{
	#region SystemService
	public sealed partial class SystemService : BaseService, ISystemService, INetworkConfiguration
	{
        #region IService Members

        /// <summary>
        /// Gets the value of the property
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="includePropertyAttribute"></param>
        /// <returns>The value of the property</returns>
        public override Ion.Framework.Service.PropertyDescription GetProperty(Ion.Framework.PropertyName propertyName, bool includePropertyAttribute)
        {
            Ion.Framework.Service.PropertyDescription pd = base.GetProperty(propertyName, includePropertyAttribute);
            // Only an entry whose alternate name starts with "board" and whose Name is exactly
            // BoardDetected is rewritten. Its stored value is replaced by a live CPU-manager check
            // for the entry's own BoardId, and its status is forced to ok.
            if (pd.AlternateName != null && pd.AlternateName.StartsWith("board") && string.Compare(pd.Name, "BoardDetected") == 0)
            {
                pd.Status = Ion.Framework.AttributeStatus.ok;
                pd.Value = IsBoardDetected(pd.BoardId);
            }
            return pd;
        }

        /// <summary>
        /// Gets the value of a collection of properties
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="includePropertyAttribute"></param>
        /// <returns>The value of the property</returns>
        public override List<Ion.Framework.Service.PropertyDescription> GetProperties(Ion.Framework.PropertyNameList propertyNames, bool includePropertyAttribute)
        {
            // Starts as an empty list rather than null. If anything throws before the base read
            // returns, the caller still gets a list, because the exception is only logged and not
            // rethrown.
            List<Ion.Framework.Service.PropertyDescription> pds = new List<Ion.Framework.Service.PropertyDescription>();
            try
            {

                if (m_SensoryDeviceMgr != null)
                {
                    // The sensory device manager is asked to update before the base read, so
                    // anything it refreshes is in place when the values are collected; with no
                    // manager this step is skipped.
                    m_SensoryDeviceMgr.UpdatePullSensorDevices();
                }

                pds = base.GetProperties(propertyNames, includePropertyAttribute);
                
                foreach (Ion.Framework.Service.PropertyDescription pd in pds)
                {
                    // Applies the same board-detection override as GetProperty to each entry of
                    // the batch, using each entry's own BoardId.
                    if (pd.AlternateName != null && pd.AlternateName.StartsWith("board") && string.Compare(pd.Name, "BoardDetected") == 0)

                    {
                        pd.Status = Ion.Framework.AttributeStatus.ok;
                        pd.Value = IsBoardDetected(pd.BoardId);
                    }
                }
            }
            catch (Exception exc)
            {
                m_Logger.Log(TraceModule.ObtetoTraceModuleSystem, TraceLevel.Error, $"Error while getting properties. {exc}");
            }
            return pds;
        }

        /// <summary>
        /// Writes a batch of properties and returns the list produced by the base store. After the
        /// board-binding check, any exception is logged and reported as IonException
        /// E_INVALID_ARGUMENT with code 101. This covers a throwing validator as well as a failing
        /// store.
        /// </summary>
        public override List<Ion.Framework.Service.PropertyDescription> SetProperties(List<Ion.Framework.Service.PropertyDescription> properties)
        {
            List<Ion.Framework.Service.PropertyDescription> pds = null;
            List<ConfigurationChangedInfo> changes = new List<ConfigurationChangedInfo>();
            // A caller bound to a board with BoardId above zero may not write at all. For example,
            // BoardId 2 gets every entry back marked noaccess and nothing stored, while BoardId 0
            // or no call context proceeds.
            if (AltetixCallContext.GetInstance()["tid"] != null && ((ListenerBindingInfo)AltetixCallContext.GetInstance()["tid"]).BoardId > 0)
            {
                foreach (Ion.Framework.Service.PropertyDescription pd in properties)
                {
                    pd.Status = Ion.Framework.AttributeStatus.noaccess;
                }
                return properties;
            }
          

            try
            {
                #region NetworkProperties
                // Stays null unless CheckWifiFallback returns audit tuples. It is captured by the
                // CallComplete delegate below, so that delegate sees whatever this method
                // assigned.
                List<Tuple<string, string, string>> wifiFallbackInfo = null;

                // Specific ipv4 check.
                if (!ValidateIPv4Properties(properties))
                {
                    // If one value is false, we return the properties.
                    return properties;
                }


                // Specific validation.
                if (!ValidateMulticastProperties(properties))
                {
                    return properties;
                }

                // Each validator in this chain stops the write at the first failure and returns
                // the caller's own list, carrying whatever statuses that validator set; later
                // validators don't run.
                if (!ValidateAccessPointModeProperties(properties))
                {
                    return properties;
                }

                if (!ValidateWiFiPersonalModeProperties(properties))
                {
                    return properties;
                }

                if (!ValidateWiFiEnteprisePeapModeProperties(properties))
                {
                    return properties;
                }

                if (!ValidateWiFiEntepriseTlsModeProperties(properties))
                {
                    return properties;
                }
                // The results of the device-specific and thermal checks are not tested, so unlike
                // the checks above they never stop the write.
                ValidateDeviceSpecificProperties(properties); 

                // After this step, the fallback info is collected, NTP restarts are suspended and
                // the cached NTP server cleared. The base store then runs, the cache is cleared
                // again and restarts resume, so NTP changes in the batch are picked up once, after
                // all values are stored.
                ValidateThermalParameters(properties);

                // WiFi fallback IPv4
                wifiFallbackInfo = CheckWifiFallback(properties);

                // suspend ntp restart
                m_NetworkInfo.SuspendNtpRestart();

                // clear ntp server cache
                m_CacheNtpServer = null;

                // store properties
                pds = base.SetProperties(properties);

                // Remove all temporary properties.
                for (int i = properties.Count - 1; i >= 0; i--)
                {
                    // Temporary entries are removed from the caller's list after storing.
                    // Iterating backward keeps RemoveAt from shifting entries not yet visited. The
                    // rest of the method works on pds, the base result, not on this list.
                    if (properties[i].IsTemporary) properties.RemoveAt(i);
                }

                // clear ntp server cache
                m_CacheNtpServer = null;

                // resume ntp restart
                m_NetworkInfo.ResumeNtpRestart();

                // set configuration
                if (AltetixCallContext.GetInstance()["tid"] != null)
                {
                    
                    // The value is re-read and cast so its CallComplete event can be hooked.
                    ListenerBindingInfo tid = (ListenerBindingInfo)AltetixCallContext.GetInstance()["tid"];
                    if (tid != null)
                    {
                        // This loop only logs, at most once, when some interface still has
                        // ConfigChanged set; it changes nothing that follows.
                        foreach (var ni in m_NetIfList.Values)
                        {
                            if (ni.ConfigChanged)
                            {
                                m_Logger.Log(TraceModule.ObtetoTraceModuleSystem, TraceLevel.Verbose, "SetProperties - Delaying network configuration changes application.");
                                break;
                            }
                        }

                        string remote_endpoint = Convert.ToString(AltetixCallContext.GetInstance()["rep"]);
                       
                        // defer to after the response has been submitted.
                        tid.CallComplete += delegate
                        {
                            // audit wifi fallback
                            if (wifiFallbackInfo != null)
                            {
                                // Runs only when the listener raises CallComplete after the
                                // response is sent, so the Wi-Fi fallback warning is audited after
                                // the reply rather than before it.
                                Ion.Framework.Core.AuditService.GetInstance().AddAudit(wifiFallbackInfo, AuditLevel.Warning);
                            }
                        
                        };
                    }
                }
                else
                {
                    // audit wifi fallback
                    if (wifiFallbackInfo != null)
                    {
                        // Without a call context there is no response to wait for, so the fallback
                        // warning is audited at once.
                        Ion.Framework.Core.AuditService.GetInstance().AddAudit(wifiFallbackInfo, AuditLevel.Warning);
                    }

                    
                }
                #endregion
                #region Non NetworkProperties
                // Collects the streaming values that were stored with status ok; the event below
                // fires only if at least one was added.
                EventManagerArgs args = new EventManagerArgs(this.GetType().Name);

                //Special behaviors.
                bool scheduledRebootPropertiesModified = false;
                bool cellDataPlanModified = false;
                // Walks the base result rather than the input, so statuses reflect what the store
                // did.
                foreach (Ion.Framework.Service.PropertyDescription pd in pds)
                {
                    switch (pd.Name)
                    {
                        // An entry in the multicast or streaming group with status ok both goes
                        // into the event args under its own name and adds a
                        // ConfigurationChangedInfo that records its instance, PropertyInfo and
                        // key. Any other status leaves both untouched.
                        case "MulticastStartIPAddress":
                        case "MulticastTTL":
                        case "StreamingMtu":
                        case "MulticastStartPort":
                        case "MulticastIPv6Scope":
                        case "AddSpsPpsRtpMarker":
                        case "MulticastEndPort":
                            if (pd.Status == Ion.Framework.AttributeStatus.ok)
                            {
                                args[pd.Name] = pd.Value;

                                var change = new ConfigurationChangedInfo
                                {
                                    Instance = pd.Instance,
                                    PropInfo = pd.PropertyInfo,
                                    AttributeName = pd.AlternateName,
                                    PropertyName = pd.Name
                                };
                                changes.Add(change);
                            }
                            break;
                        // These four only raise a flag, whatever their status, so the reboot
                        // scheduler is updated once after the loop however many of them changed.
                        case "ScheduleRebootHour":
                        case "ScheduleRebootDayOfTheWeek":
                        case "ScheduleRebootMinute":
                        case "ScheduleRebootRecuring":
                            //We need to update the scheduler after persisting
                            scheduledRebootPropertiesModified = true;
                            break;

                        default:
                            //Do nothing
                            break;
                    }
                    // An alternate name starting with "cellcarrier" marks the data plan as changed
                    // regardless of the entry's status.
                    if (pd.AlternateName.StartsWith("cellcarrier"))
                    {
                        cellDataPlanModified = true;
                    }
                }
                // The follow-up actions run in a fixed order: reboot schedule, APN refresh,
                // streaming event, then the change notices.
                if (scheduledRebootPropertiesModified)
                {
                    UpdateScheduleReboot();
                }
                
                if (cellDataPlanModified)
                {
                    RefreshApns();
                }
                if (args.Args.Count > 0)
                {
                    EventManager.GetInstance().Fire(this, "System/StreamingConfigurationChanged", args);
                }
                if (changes.Count > 0)
                {
                    // The notices are passed to SendDelayedConfigurationChanged with the value
                    // 1000 as its delay argument.
                    SendDelayedConfigurationChanged(changes, 1000);
                }
                #endregion
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.ObtetoTraceModuleSystem, ex);
                // Validator, store and follow-up failures all reach the caller as this single
                // invalid-argument error; the original exception is only logged.
                throw new IonException("E_INVALID_ARGUMENT", 101);
            }
            return pds;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        private bool ValidateAccessPointModeProperties(List<Ion.Framework.Service.PropertyDescription> properties)
        {
            bool returnval = true;
            // Matches keys such as system.networkinterface_1.accesspointssid and captures
            // networkinterface_1 as ifname, so entries can be grouped per interface.
            var regex = new Regex(@"system.(?<ifname>networkinterface_[0-9]*)\.accesspoint.*");
            
            // Entries are grouped per interface and each group is keyed by property Name. Two
            // entries with the same Name for one interface make ToDictionary throw, which
            // SetProperties turns into its invalid-argument error.
            foreach (var group in properties.Select(pd => new {m = regex.Match(pd.AlternateName), pd}).Where(t => t.m.Success).GroupBy(t => t.m.Groups["ifname"].Value, t => t.pd, (k, g) => new { ifname = k, values = g.ToDictionary(pd => pd.Name) }))
            {
                IonNetInterface iface;
                // A group naming an interface missing from m_NetIfList is skipped and counts as
                // valid.
                if (m_NetIfList.TryGetValue(group.ifname, out iface))
                {
                    Ion.Framework.Service.PropertyDescription apProp;
                    Ion.Framework.Service.PropertyDescription apSsidProp;
                    Ion.Framework.Service.PropertyDescription apPassKeyProp;
                    group.values.TryGetValue("AccessPoint", out apProp);
                    group.values.TryGetValue("AccessPointSSID", out apSsidProp);
                    group.values.TryGetValue("AccessPointPassKey", out apPassKeyProp);

                    // ap is null when the batch doesn't set AccessPoint; then the interface's
                    // current AccessPoint setting decides whether credentials are checked.
                    bool? ap = apProp==null ? (bool?)null : Convert.ToBoolean(apProp.Value);
                    // An absent entry or a non-string value gives null here, and that null is
                    // passed as is to ValidateAccessPointCredentials.
                    string apssid = apSsidProp?.Value as string;
                    string appasskey = apPassKeyProp?.Value as string;
                    // Credentials are checked only when access-point mode ends up on. For example,
                    // a batch with only AccessPointSSID for an interface already in AP mode
                    // validates that SSID with a null passkey. The loop keeps going after a
                    // failure, so every interface is marked.
                    if((ap ?? iface.AccessPoint) && !iface.ValidateAccessPointCredentials(apssid,appasskey))
                    {
                        returnval = false;
                        if (apProp != null)
                        {
                            // Only the entries present in the batch are marked invalid; the other
                            // two keys are left as they were.
                            apProp.Status = AttributeStatus.invalid;
                        }
                        if (apSsidProp != null)
                        {
                            apSsidProp.Status = AttributeStatus.invalid;
                        }
                        if (apPassKeyProp != null)
                        {
                            apPassKeyProp.Status = AttributeStatus.invalid;
                        }
                    }
                }
            }
            return returnval;
        }

        public override List<Ion.Framework.Service.PropertyDescription> ReloadProperties(Ion.Framework.PropertyNameList propertyNames)
        {            
            // Adds nothing to the base reload.
            return base.ReloadProperties(propertyNames);
        }

        public override List<Ion.Framework.Service.PropertyDescription> SaveProperties(Ion.Framework.PropertyNameList propertyNames)
        {
            // The base save runs first and its list is extended in place. The returned order is
            // base entries, then data plan, carriers, APNs and SIM cards, each persisted with the
            // same name list, and null results are skipped.
            List<Ion.Framework.Service.PropertyDescription> pds = base.SaveProperties(propertyNames);
           
            if (m_CellDataPlan != null)
            {
                List<Ion.Framework.Service.PropertyDescription> pds2 = ((IDataObject)m_CellDataPlan).Persist(propertyNames);
                if (pds2 != null)
                {
                    pds.AddRange(pds2);
                }
            }
            
                if (m_Carriers != null)
                {
                    foreach (CellCarrierInfo apn in m_Carriers.Values)
                    {
                        List<Ion.Framework.Service.PropertyDescription> pds2 = ((IDataObject)apn).Persist(propertyNames);
                        if (pds2 != null)
                        {
                            pds.AddRange(pds2);
                        }
                    }
                }
            
            
                if (m_Apns != null)
                {
                    foreach (CellApnInfo apn in m_Apns.Values)
                    {
                        List<Ion.Framework.Service.PropertyDescription> pds2 = ((IDataObject)apn).Persist(propertyNames);
                        if (pds2 != null)
                        {
                            pds.AddRange(pds2);
                        }
                    }
                }
            
            
                if (m_SimCards != null)
                {
                    // Cast throws InvalidCastException if any SIM card entry doesn't implement
                    // IDataObject.
                    foreach (IDataObject sim in m_SimCards.Cast<IDataObject>())
                    {
                        List<Ion.Framework.Service.PropertyDescription> pds2 = sim.Persist(propertyNames);
                        if (pds2 != null)
                        {
                            pds.AddRange(pds2);
                        }
                    }
                }
            
            return pds;

        }

        /// <summary>
        /// Get property information.
        /// </summary>
        /// <param name="propertyName">property name.</param>
        /// <param name="alternatePropertyName">key name in the configuration table.</param>
        /// <param name="instance">Instance ref.</param>
        /// <returns>the property informatiopn.</returns>
        protected override PropertyInfo GetPropertyInfo(string propertyName, string alternatePropertyName, out object instance)
        {
            PropertyInfo pi = null;
            instance = null;
            
            try
            {
                // Keys under system.networkinterface_ resolve against an interface object instead
                // of the service. For example, "system.networkinterface_2.ipaddress" splits on
                // backslash, slash and dot into system, networkinterface_2 and ipaddress. Its
                // instance is m_NetIfList["networkinterface_2"], and the property is looked up by
                // name on that object's runtime type.
                if (!string.IsNullOrEmpty(alternatePropertyName) && alternatePropertyName.StartsWith("system.networkinterface_"))
                {
                    string[] tab = alternatePropertyName.Split(new char[] { '\\', '/', '.' }, StringSplitOptions.RemoveEmptyEntries);
                    // An unknown interface leaves both pi and instance null, so the property is
                    // treated as not found.
                    if (tab.Length >= 2 && m_NetIfList.ContainsKey(tab[1]))
                    {
                        instance = m_NetIfList[tab[1]];
                        pi = instance.GetType().GetProperty(propertyName);
                    }
                }
                else
                {
                    pi = base.GetPropertyInfo(propertyName, alternatePropertyName, out instance);
                }
            }
            catch
            {
                // ignore
            }
            // Any exception during lookup is swallowed and the method returns whatever pi held,
            // null if the lookup never completed.
            return pi;
        }

        /// <summary>
        /// True only when the second dot-separated segment names a known interface whose Public
        /// flag is set. For example, "system.networkinterface_1.x" checks networkinterface_1, while
        /// a name with no dot returns false.
        /// </summary>
        public override bool IsComponentValid(string alternatePropertyName)
        {
            string[] nameArray = alternatePropertyName.Split('.');
            if (nameArray.Length > 1)
            {
                if (m_NetIfList.ContainsKey(nameArray[1]) && m_NetIfList[nameArray[1]].Public)
                {
                    return true;
                }
            }
            return false;
        }

        public override bool Validate()
        {
            bool boolReturn = true;
            // The liveness check runs only on an Android board outside the emulator and only while
            // no reboot has started; in every other case the service reports valid.
            if ((m_RebootStarted == false) && (m_BoardFamily == Ion.Framework.BoardInfoBoardFamily.BoardFamilyAndroid && !ConfigurationSettings.GetInstance().IsEmulator))
            {
                try
                {
                    // The lock keeps the recorded process id from changing between the -1 test and
                    // the process lookup.
                    lock (m_AndroidPidLock)
                    {
                        if (m_AndriodPid != -1)
                        {
                            {
                                try
                                {
                                    // GetProcessById throws when no process has that id, which the
                                    // handler below reports as invalid. A found process counts as
                                    // valid until it has exited.
                                    using (Process p = Process.GetProcessById(m_AndriodPid))
                                    {
                                        boolReturn = !p.HasExited;
                                    }
                                }
                                catch
                                {
                                    m_Logger.Log(TraceModule.ObtetoTraceModuleSystem, TraceLevel.Warning, string.Format("System Validate: process {0} not found", m_AndriodPid));
                                    boolReturn = false;
                                }
                            }
                        }
                        else
                        {
                            m_Logger.Log(TraceModule.ObtetoTraceModuleSystem, TraceLevel.Warning, "System Validate: process no longer exists");
                            // -1 means no Android process id has been recorded, which counts as
                            // invalid.
                            boolReturn = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An unexpected failure is only logged and leaves boolReturn at its last
                    // value.
                    m_Logger.Log(TraceModule.ObtetoTraceModuleSystem, TraceLevel.Warning, string.Format("System Validate: {0}", ex));
                }
            }
            return boolReturn;
        }
        
        /// <summary>
        /// Only temperature changes matter here. Nothreat marks this service healthy and clears
        /// cpu_temperature_failure, while any other condition marks it critical and adds that code,
        /// both keyed by Description.Identifier.
        /// </summary>
        public override void HealthConditionChanged(HealthConditionType type, HealthCondition oldHealthCondition, HealthCondition newHealthCondition, EventManagerArgs args)
        {
            if (type == HealthConditionType.Temperature)
            {
                HealthCheckErrorCode error = HealthCheckErrorCode.cpu_temperature_failure;
                {
                    if (newHealthCondition == HealthCondition.Nothreat)
                    {
                        Ion.Framework.Core.HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
                        
                        Ion.Framework.Core.HealthCheckManager.GetInstance().RemoveErrorCode(Description.Identifier, error);
                    }
                    else
                    {
                        Ion.Framework.Core.HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                        
                        Ion.Framework.Core.HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, error);
                    }
                }
            }
        }

		#endregion

		#region ISystemService

		/// <summary>
		/// False while any interface still has ConfigChanged set; an empty interface list reports
		/// true.
		/// </summary>
		public bool IsNetworkConfigurationApplied
        {
            get
            {
                foreach (var ni in m_NetIfList.Values)
                {
                    if (ni.ConfigChanged)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// The enable flag is stored inverted as EnableLock on networkinterface_1, then applied and
        /// saved, and the Linux network helper is re-initialized. This needs that key to hold an
        /// IonNetInterfaceAndroid; otherwise the lookup or cast throws.
        /// </summary>
        public void AndroidWifiEnable(bool enable)
        {
            ((IonNetInterfaceAndroid)m_NetIfList["networkinterface_1"]).EnableLock = !enable;
            ((IonNetInterfaceAndroid)m_NetIfList["networkinterface_1"]).ApplyAndSave();
            ((LinuxNetworkHelper)NetworkHelper.GetInstance()).Initialize();
        }

        /// <summary>
        /// Same sequence as AndroidWifiEnable, applied to networkinterface_2.
        /// </summary>
        public void AndroidEthernetEnable(bool enable)
        {
            ((IonNetInterfaceAndroid)m_NetIfList["networkinterface_2"]).EnableLock = !enable;
            ((IonNetInterfaceAndroid)m_NetIfList["networkinterface_2"]).ApplyAndSave();
            ((LinuxNetworkHelper)NetworkHelper.GetInstance()).Initialize();
        }

        /// <summary>
        /// Only on an Android carrier board outside the emulator; the LTE lock is set to the
        /// inverse of enable, and other platforms ignore the call.
        /// </summary>
        public void AndroidLteEnable(bool enable)
        {
            if (BoardInfoWrapper.GetBoardFamily(Ion.Framework.BoardInfoBoard.BoardCarrier) == Ion.Framework.BoardInfoBoardFamily.BoardFamilyAndroid &&
                !ConfigurationSettings.GetInstance().IsEmulator)
            {
                m_CmdSystemManager.SetLteLock(!enable);
            }
        }

        public void AndroidChargingSoundEnable(bool enable)
        {
            if (BoardInfoWrapper.GetBoardFamily(Ion.Framework.BoardInfoBoard.BoardCarrier) == Ion.Framework.BoardInfoBoardFamily.BoardFamilyAndroid &&
               !ConfigurationSettings.GetInstance().IsEmulator)
            {
                // The command manager may still be null here, and the call is skipped in that
                // case.
                if(m_CmdSystemManager != null) //possible that android pid is unknown at startup
                    m_CmdSystemManager.SetChargingSound(enable);
            }
        }

        /// <summary>
        /// Trims each time zone listed by the Android command manager and converts it to a display
        /// name, then to a POSIX string. A zone for which either result is blank is logged at Audit
        /// level; nothing is stored or returned, and any exception is logged.
        /// </summary>
        private void CheckTimezones()
        {
            if (BoardInfoWrapper.GetBoardFamily(Ion.Framework.BoardInfoBoard.BoardCarrier) == Ion.Framework.BoardInfoBoardFamily.BoardFamilyAndroid &&
                !ConfigurationSettings.GetInstance().IsEmulator)
            {
                try
                {        
                       List<string> timezones = m_CmdSystemManager.ListTimezone();
                    m_Logger.Log(TraceModule.ObtetoTraceModuleSystem, TraceLevel.Verbose, $"CheckTimezones {timezones.Count}");

                        timezones.ForEach(x =>
                        {
                            string timezone = x.Trim();
                            string name = IonTimeZoneInfo.OlsonToDisplayName(timezone, true);                           
                            string posixTimeZone = IonTimeZoneInfo.DisplayNameToPosix(name);
                            if(string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(posixTimeZone))
                            {
                                m_Logger.Log(TraceModule.ObtetoTraceModuleSystem, TraceLevel.Audit, "*** Timezone {0} not correclty supported", timezone);
                            }
                          });
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.ObtetoTraceModuleSystem, TraceLevel.Error, e.ToString());
                }
            }
        }



        public void AndroidSetEthernetMac(Ion.Framework.BoardInfoMacAddress mac)
        {
            if(((IonNetInterfaceAndroid)m_NetIfList["networkinterface_2"]).InternalMacAddress == null)
            {
               Ion.Framework.BoardInfoMacAddress defaultMac = new Ion.Framework.BoardInfoMacAddress();
                Ion.Framework.BoardInfoWrapper.GetMacAddress(Ion.Framework.BoardInfoBoard.BoardCarrier, Ion.Framework.BoardInfoCpu.Board, Ion.Framework.BoardInfoNetIf.BoardCarrierNetInterface,ref defaultMac);                
            }
            // The supplied address is written through UpdateMacAddress for the app board's
            // carrier-network-interface slot.
            Ion.Framework.BoardInfoWrapper.UpdateMacAddress(Framework.BoardInfoBoard.BoardApp, Framework.BoardInfoCpu.Board, Framework.BoardInfoNetIf.BoardCarrierNetInterface, mac);
        }

        public Ion.Framework.BoardInfoMacAddress AndroidGetWifiMac()
        {
            // A fresh structure is filled by reference with the app board's app-network-interface
            // MAC and returned.
            Framework.BoardInfoMacAddress mac = new Framework.BoardInfoMacAddress();
            Ion.Framework.BoardInfoWrapper.GetMacAddress(Ion.Framework.BoardInfoBoard.BoardApp, Ion.Framework.BoardInfoCpu.Board, Ion.Framework.BoardInfoNetIf.BoardAppNetInterface, ref mac);
            return mac;
        }

		/// <summary>
		/// Function to check if the device is valid
		/// </summary>
		public bool IsValid
		{
			get
			{
                // Returns m_ProductionCertificateValid as set elsewhere in the class; the getter
                // does no check of its own.
                return m_ProductionCertificateValid;
			}
		}

		#endregion
        #region properties

        private bool RecordingPresent()
		{
			bool present = false;
			Ion.Framework.Interfaces.IProductManager pManager = Ion.Framework.Core.ProductManager.GetInstance();
			// True as soon as any one of the ten listed recorder features is supported; the ||
			// chain stops at the first match.
			if(pManager.IsFeatureSupported("audio.recorder") == true ||
				pManager.IsFeatureSupported("audit.recorder") == true ||
				pManager.IsFeatureSupported("canbus.recorder") == true ||
				pManager.IsFeatureSupported("event.recorder") == true ||
				pManager.IsFeatureSupported("gps.recorder") == true ||
				pManager.IsFeatureSupported("ip.camera.audio.recorder") == true ||
				pManager.IsFeatureSupported("ip.camera.video.recorder") == true ||
				pManager.IsFeatureSupported("video.failover.recorder") == true ||
				pManager.IsFeatureSupported("video.recorder") == true ||
				pManager.IsFeatureSupported("snapshot.recorder") == true)
			{
				present = true;
			}
			return present;
		}



        [Property(ComponentAttributeName = "#.storage.profiles", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string StorageProfiles
        {
            get
            {
                // A pass-through to the StorageManager singleton in both directions.
                return Ion.Framework.Core.StorageManager.GetInstance().StorageProfiles;
            }
            set
            {
                Ion.Framework.Core.StorageManager.GetInstance().StorageProfiles = value;
            }
        }

        [Property(ComponentAttributeName = "#.isfeaturesconfigurable", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public bool IsFeaturesConfigurable
        {
            get
            {
                // Defers to the ProductManager singleton's IsConfigurable.
                return Ion.Framework.Core.ProductManager.GetInstance().IsConfigurable();
            }
        }

        [Property(ComponentAttributeName = "#.ismobile", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public bool IsMobile
        {
            get
            {
                // Defers to BoardInfoWrapper.IsMobile.
                return Framework.BoardInfoWrapper.IsMobile();
            }
        }

		[Property(ComponentAttributeName = "#.ipv6supported")]
        public bool IsIpV6Supported
        {
            get
            {
                return m_IsIpV6Supported;
            }
        }

        [Property(ComponentAttributeName = "#.accesslevel", ReadAccess = 1, WriteAccess = 1000, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public int AccessLevel
        {
            get
            {
                // The Role of the current thread's principal. The cast throws if that principal
                // isn't an IonPrincipal.
                return ((IonPrincipal)Thread.CurrentPrincipal).Role;
            }
        }

        [Property(ComponentAttributeName = "board.count", ReadAccess = 1, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public int BoardCount
        {
            get
            {
                // Reports the slot count plus one; for example, 3 slots give 4.
                return ((int)Framework.BoardInfoWrapper.GetBoardSlotCount()) + 1;
            }
        }
        [Property(ComponentAttributeName = "board.detected", ReadAccess = 1, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public bool BoardDetected
        {
            get
            {
                    // Uses the BoardId of the caller's binding; with no call context the result is
                    // false.
                    if (AltetixCallContext.GetInstance()["tid"] != null)
                    {
                        ListenerBindingInfo tid = (ListenerBindingInfo)AltetixCallContext.GetInstance()["tid"];
                         return IsBoardDetected(tid.BoardId);
                    }
                
                return false;
            }
        }
        public bool IsBoardDetected(int boardId)
        {
            // Delegates to the CPU manager's IsAlive for the given board id.
            return m_CpuManager.IsAlive(boardId);
        }
        public List<Ion.Framework.BoardInfoBoard> BoardInfos
        {
            get
            {
                // Returns the CPU manager's BoardInfos list directly.
                return m_CpuManager.BoardInfos;
            }
        }

		[Property(ComponentAttributeName = "#.os", ReadAccess = 4, ReadOnly = true, IsExportable = false, HttpServiceName = "system", ServiceName = "SystemService")]
		public string CurrentOS
		{
			get
			{
				// Returns "windows" on every platform.
				return "windows";
			}
		}

		[Property(ComponentAttributeName = "#.daylight", ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService")]
		public bool Daylight
		{
			get
			{
				// Three sources, checked in order. With FBWF enabled, the configured TimeZone is
				// used, reporting false if it has no DST. On an Android board outside the
				// emulator, a nonzero DST saving from the command manager is used. Otherwise the
				// result is false.
				if (IonIO.IsFBWFEnabled)
				{
					IonTimeZoneInfo info = IonTimeZoneInfo.GetTimeZoneInfo(m_Configuration["TimeZone"] as string);
					if (!info.IsDSTSupported)
						return false;

					return info.IsDateTimeIsDST(DateTime.UtcNow);
				}
                else if(BoardInfoWrapper.GetBoardFamily(Ion.Framework.BoardInfoBoard.BoardCarrier) == Ion.Framework.BoardInfoBoardFamily.BoardFamilyAndroid &&
                !ConfigurationSettings.GetInstance().IsEmulator)
                {
                    return m_CmdSystemManager.GetDstSavings() != 0;
                }
                return false;
			}
		}

		[Property(ComponentAttributeName = "#.gmtoffset", ReadAccess = 1, HttpServiceName = "system", ServiceName = "SystemService")]
		public int GMTOffset
		{
			get
			{
				if (IonIO.IsFBWFEnabled)
				{
					IonTimeZoneInfo info = IonTimeZoneInfo.GetTimeZoneInfo(m_Configuration["TimeZone"] as string);

					bool dstInEffect = info.IsDSTSupported && info.IsDateTimeIsDST(DateTime.UtcNow);
					// The selected bias is negated; for example, a StandardBias of -60 with no DST
					// in effect returns 60.
					return dstInEffect ? -info.DaylightBias : -info.StandardBias;
				}

                Ion.Framework.BoardInfoBoardFamily family = BoardInfoWrapper.GetBoardFamily(Ion.Framework.BoardInfoBoard.BoardCarrier);
                
                if (family == Ion.Framework.BoardInfoBoardFamily.BoardFamilyAndroid &&
                    !ConfigurationSettings.GetInstance().IsEmulator)
                {
                    // The Android offset is divided by 60000 and the sign flipped; for example,
                    // 3600000 gives -60.
                    return -(m_CmdSystemManager.GetSystemGmtOffset() / 60000);
                }
                else if (family == Ion.Framework.BoardInfoBoardFamily.BoardFamilyThunder && !EnvironmentInfo.IsWindowsPlatform())
                {
                    return LinuxHelper.GetGMTOffset();
                }
				// The fallback builds the same wall-clock time twice, as Local and as Utc,
				// converts the Utc copy to local and subtracts it. For example, on a machine at
				// UTC+2 at 10:00 local, the Utc copy becomes 12:00 local and the result is -120.
				DateTime nu = DateTime.Now;
				DateTime local = new DateTime(nu.Year, nu.Month, nu.Day, nu.Hour, nu.Minute, nu.Second, DateTimeKind.Local);
				DateTime utc = new DateTime(nu.Year, nu.Month, nu.Day, nu.Hour, nu.Minute, nu.Second, DateTimeKind.Utc);
				utc = utc.ToLocalTime();
				return (int)(local - utc).TotalMinutes;
			}
		}

		[Property(ComponentAttributeName = "#.automaticdatetime", IsRebootRequired = true, ReadAccess = 1, HttpServiceName = "system", ServiceName = "SystemService")]
		public bool AutomaticDateTime
		{
			get
			{
				// Converts the stored configuration value; a null entry reads as false.
				return Convert.ToBoolean(m_Configuration["AutomaticDateTime"]);
			}

			set
			{
				// Acts only when the value actually changes. Inside the lock the configuration is
				// updated first, then on an Android board outside the emulator the same value goes
				// to the command manager.
				if (value != Convert.ToBoolean(m_Configuration["AutomaticDateTime"]))
				{
                    // Lock to prevent multiple calls as the set calls will come async (when a board starts) and may get screwed up.
					lock (m_AutomaticDateTimeLock)
					{
						m_Configuration["AutomaticDateTime"] = value;
            
						{
                            if(BoardInfoWrapper.GetBoardFamily(Ion.Framework.BoardInfoBoard.BoardCarrier) == Ion.Framework.BoardInfoBoardFamily.BoardFamilyAndroid &&
                                !ConfigurationSettings.GetInstance().IsEmulator)
                            {
                                m_CmdSystemManager.SetSystemAutoTime(value);
                            }
						}
					}
				}
			}
		}
        #endregion
    }
    #endregion
}
