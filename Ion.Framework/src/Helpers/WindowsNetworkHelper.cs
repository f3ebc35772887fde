/*
 * Measures per-interface network throughput for the interfaces named in the "system"
 * configuration. Ethernet, Wi-Fi and WWAN adapters are matched by MAC address to configured
 * "networkinterface_" entries. Every per-interface map is keyed by the lowercase MAC without
 * separators. GetSample turns the change in IPv4 byte counters since the previous call into bits
 * per second, stores it in per-interface histories and returns one "|"-separated record per
 * enabled interface. GetLatestSample and GetAverageInterface read those histories back, and
 * Refresh adds or drops adapters as the system changes.
 */
using Ion.Framework.Core;
using Ion.Framework.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;

namespace Ion.Framework.Helpers
{
    public class WindowsNetworkHelper : ResourcesHelper
    {
        readonly IServiceManager m_ServiceManager = ServiceManager.GetInstance();

        /// <summary>
        /// Tracked adapters. Refresh compares their Id values with the current adapters to find
        /// additions and removals.
        /// </summary>
        readonly List<NetworkInterface> m_NetworkListTotal = new List<NetworkInterface>();
        /// <summary>
        /// The "Total" maps and the unsuffixed maps are always filled and emptied together, so they
        /// hold the same entries.
        /// </summary>
        readonly Dictionary<String, string> m_NetworkNamesTotal = new Dictionary<String, string>();
        readonly Dictionary<String, NetworkInterface> m_NetworkInterfaceTotal = new Dictionary<String, NetworkInterface>();

        readonly Dictionary<String, string> m_NetworkNames = new Dictionary<String, string>();
        readonly Dictionary<String, NetworkInterface> m_NetworkInterface = new Dictionary<String, NetworkInterface>();
        readonly Dictionary<String, List<UInt64>> m_SamplesTxSpeed = new Dictionary<String, List<UInt64>>();
        readonly Dictionary<String, List<UInt64>> m_SamplesRxSpeed = new Dictionary<String, List<UInt64>>();

        /// <summary>
        /// True until the first GetSample for that MAC, which only stores a baseline.
        /// </summary>
        readonly Dictionary<String, bool> m_IsFirstPass = new Dictionary<String, bool>();
        /// <summary>
        /// Previous time and bit counts per MAC, used as the baseline for the next rate.
        /// </summary>
        readonly Dictionary<String, DateTime> m_LastTime = new Dictionary<String, DateTime>();
        readonly Dictionary<String, long> m_LastRxValue = new Dictionary<String, long>();
        readonly Dictionary<String, long> m_LastTxValue = new Dictionary<String, long>();

        static WindowsNetworkHelper s_Instance;

        public static IStatisticResources GetInstance()
        {
            if (s_Instance == null)
            {
                s_Instance = new WindowsNetworkHelper();
                s_Instance.Initialize();
            }

            return s_Instance;
        }

        /// <summary>
        /// Any throw stops adding the remaining adapters and returns false. GetInstance ignores the
        /// result, and Refresh later retries adapters that were not added.
        /// </summary>
        private bool Initialize()
        {
            bool success = true;
            try
            {
                var nics = GetFilteredNetworkInterfaces();
                foreach (var currentNextworkCard in nics)
                {
                    InternalAddNic(currentNextworkCard);
                }
            }
            catch
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Both lists are built before anything changes, and removals run before additions. An
        /// adapter that matched no configured entry never enters the tracked list, so every Refresh
        /// tries to add it again.
        /// </summary>
        public override void Refresh ()
        {
            var nics = GetFilteredNetworkInterfaces();

            List<NetworkInterface> nicsToAdd = nics
                .Where(currentNic => !m_NetworkListTotal
                    .Any(existingNic => existingNic.Id == currentNic.Id))
                .ToList();

            List<NetworkInterface> nicsToRemove = m_NetworkListTotal
                .Where(existingNic => !nics
                    .Any(currentNic => currentNic.Id == existingNic.Id))
                .ToList();

            nicsToRemove.ForEach(x => InternalRemoveNic(x));
            nicsToAdd.ForEach(x => InternalAddNic(x));
        }

        /// <summary>
        /// Keeps only Ethernet, Wireless80211 and Wwanpp adapters, excluding those whose
        /// description contains "Bluetooth", starts with "dummy" or equals "p2p0".
        /// </summary>
        private static IEnumerable<NetworkInterface> GetFilteredNetworkInterfaces ()
        {
            var nics = NetworkInterface.GetAllNetworkInterfaces();

            return nics.Where(nic => {
                    //! Filter by Nic type
                    if (nic.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                        nic.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ||
                        nic.NetworkInterfaceType == NetworkInterfaceType.Wwanpp)
                {
                    //! Filter names
                    if (nic.Description.Contains("Bluetooth") || nic.Description.StartsWith("dummy"))
                    {
                        return false;
                    }

                    if(nic.Description == "p2p0")
                    {
                        return false;
                    }

                    //! Filter by Nic type
                    if (String.Compare(nic.NetworkInterfaceType.ToString (), "loopback", true) == 0)
                    {
                        return false;
                    }

                    return true;
                }

                return false;
            });
        }

        void InternalAddNic(NetworkInterface ni)
        {
            // PhysicalAddress prints its bytes as hex without separators. Lowering it lets it
            // match a configured value once that value's dashes are removed and it is lowered too.
            var currentMacAddress = ni.GetPhysicalAddress().ToString().ToLower();

            lock (m_LockObj)
            {
                // Walks the configured entries in order. An entry lacking a macaddress property
                // ends the search, and one lacking a name ends the whole method. The first MAC
                // match registers the adapter in every map with empty histories.
                var networkInterfaces = m_ServiceManager.GetPropertySubComponentNames("system", "networkinterface_", true);
                foreach (var item in networkInterfaces)
                {
                    var propertyName = m_ServiceManager.GetPropertyDescription("system." + item + ".name");
                    var propertyMacAddress = m_ServiceManager.GetPropertyDescription("system." + item + ".macaddress");
                    if (propertyMacAddress == null)
                    {
                        break;
                    }

                    if (propertyName == null)
                    {
                        return;
                    }

                    String macAddress = Convert.ToString(propertyMacAddress.Value);
                    macAddress = macAddress.Replace("-", "").ToLower();
                    if (String.Compare(macAddress, currentMacAddress) == 0)
                    {
                        m_NetworkListTotal.Add(ni);
                        m_NetworkNamesTotal[macAddress] = Convert.ToString(propertyName.Value);
                        m_NetworkInterfaceTotal[macAddress] = ni;
                        m_NetworkNames[macAddress] = m_NetworkNamesTotal[macAddress];
                        m_NetworkInterface[macAddress] = m_NetworkInterfaceTotal[macAddress];
                        m_SamplesTxSpeed[macAddress] = new List<UInt64>();
                        m_SamplesRxSpeed[macAddress] = new List<UInt64>();
                        m_IsFirstPass[macAddress] = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the adapter from every map, including the rate baselines, so a re-added adapter
        /// starts with a fresh first pass.
        /// </summary>
        void InternalRemoveNic(NetworkInterface ni)
        {
            var currentMacAddress = ni.GetPhysicalAddress().ToString().ToLower();

            lock (m_LockObj)
            {
                m_NetworkListTotal.Remove(ni);
                m_NetworkNamesTotal.Remove(currentMacAddress);
                m_NetworkInterfaceTotal.Remove(currentMacAddress);
                m_NetworkNames.Remove(currentMacAddress);
                m_NetworkInterface.Remove(currentMacAddress);
                m_SamplesTxSpeed.Remove(currentMacAddress);
                m_SamplesRxSpeed.Remove(currentMacAddress);
                m_IsFirstPass.Remove(currentMacAddress);
                m_LastTime.Remove(currentMacAddress);
                m_LastRxValue.Remove(currentMacAddress);
                m_LastTxValue.Remove(currentMacAddress);
            }
        }

        public override object GetSample()
        {
            StringBuilder s = new StringBuilder();

            lock (m_LockObj)
            {
                // Iterates configured entries rather than tracked adapters, so a configured
                // interface with no tracked adapter still produces a record.
                var networkNames = m_ServiceManager.GetPropertySubComponentNames("system", "networkinterface_", true);
                foreach (var item in networkNames)
                {
                    // A missing enabled property converts to false, so that entry is skipped.
                    bool isEnabled = Convert.ToBoolean(m_ServiceManager.GetPropertyDescription("system." + item + ".enabled")?.Value);
                    if (!isEnabled)
                        continue;

                    String currentMacAddress = Convert.ToString(m_ServiceManager.GetPropertyDescription("system." + item + ".macaddress")?.Value).Replace("-", "").ToLower();
                    DateTime currentTime = DateTime.Now;

                    // A MAC with no tracked adapter makes a dictionary lookup throw, which yields
                    // the placeholder "Network" record.
                    try
                    {
                        string friendlyName = m_NetworkNames[currentMacAddress];
                        long currentBytesSentPreviousSeconds = m_NetworkInterface[currentMacAddress].GetIPv4Statistics().BytesSent;
                        long currentBytesReceivedPreviousSeconds =  m_NetworkInterface[currentMacAddress].GetIPv4Statistics().BytesReceived;

                        // Byte counts become bits, so the rates below are bits per second.
                        currentBytesSentPreviousSeconds *= 8;
                        currentBytesReceivedPreviousSeconds *= 8;

                        if (m_IsFirstPass[currentMacAddress])
                        {
                            // The first pass emits six zeros without a name, the same field count
                            // as a full record, and only sets the baseline.
                            s.Append("0;0;0;0;0;0|");
                        }
                        else
                        {
                            var time = currentTime - m_LastTime[currentMacAddress];

                            // For example, 8,000,000 bits above the baseline over 2 seconds gives
                            // 4,000,000. The cast drops any fraction.
                            UInt64 finalTxSpeedValue = (UInt64)((currentBytesSentPreviousSeconds - m_LastTxValue [currentMacAddress])/ time.TotalSeconds);
                            UInt64 finalRxSpeedValue = (UInt64)((currentBytesReceivedPreviousSeconds - m_LastRxValue [currentMacAddress])/ time.TotalSeconds);
                     
                            UInt64 finalTotalSpeedValue = finalTxSpeedValue + finalRxSpeedValue;

                            lock (m_LockObj)
                            {
                                AddSampleToList(m_SamplesTxSpeed[currentMacAddress], finalTxSpeedValue);
                                AddSampleToList(m_SamplesRxSpeed[currentMacAddress], finalRxSpeedValue);
                            }

                            String averageInterface = GetAverageInterface(currentMacAddress);
                            // Fields are name, tx, rx, total, average tx and average rx.
                            s.Append(String.Format("{0};{1};{2};{3};{4}|", friendlyName,
                                                                           finalTxSpeedValue,
                                                                           finalRxSpeedValue,
                                                                           finalTotalSpeedValue,
                                                                           averageInterface));
                        }

                        // The baseline moves on every successful read, so each rate covers the
                        // interval since the previous GetSample.
                        m_LastTime[currentMacAddress] = currentTime;
                        m_LastTxValue[currentMacAddress] = currentBytesSentPreviousSeconds;
                        m_LastRxValue[currentMacAddress] = currentBytesReceivedPreviousSeconds;
                        m_IsFirstPass[currentMacAddress] = false;
                    }
                    catch
                    {
                        s.Append("Network;0;0;0;0;0|");
                    }
                }

                if(s.Length > 0)
                {
                    // Drops the trailing "|" after the last record.
                    s = s.Remove(s.Length - 1, 1);
                }
            }

            return s.ToString();
        }

        /// <summary>
        /// Returns each tracked adapter's last stored rates without reading counters. Rx and Tx
        /// histories are appended together, so a non-empty Rx list means a Tx value exists. An
        /// empty history gives the name and five zeros.
        /// </summary>
        public override object GetLatestSample()
        {
            StringBuilder s = new StringBuilder();

            lock (m_LockObj)
            {
                //! Get current Interface Info
                foreach (var item in m_NetworkNames.Keys)
                {
                    String friendlyName = m_NetworkNames[item];
                    // Strips that prefix from the configured name.
                    friendlyName = friendlyName.Replace("Local Area Connection - ", "");

                    var l_SamplesRx = m_SamplesRxSpeed[item];
                    if (l_SamplesRx.Count == 0)
                    {
                        s.Append(friendlyName + ";0;0;0;0;0|");
                    }
                    else
                    {
                        UInt64 finalReadSpeedCounter = l_SamplesRx[l_SamplesRx.Count - 1];

                        var l_SamplesTx = m_SamplesTxSpeed[item];
                        UInt64 finalWriteSpeedCounter = l_SamplesTx[l_SamplesTx.Count - 1];

                        String averageInterface = GetAverageInterface(item);

                        s.Append(String.Format("{0};{1};{2};{3};{4}|", friendlyName,
                                                                       finalWriteSpeedCounter,
                                                                       finalReadSpeedCounter,
                                                                       finalReadSpeedCounter + finalWriteSpeedCounter,
                                                                       averageInterface));
                    }
                }
            }

            return s.ToString();
        }

        /// <summary>
        /// Returns "averageTx;averageRx" from the MAC's histories, or "0;0" when the MAC is not
        /// tracked.
        /// </summary>
        public String GetAverageInterface(String macAddress)
        {
            try
            {
                UInt64 averageTxSpeedCounter = 0;
                UInt64 averageRxSpeedCounter = 0;

                lock (m_LockObj)
                {
                    averageTxSpeedCounter = AverageOfUInt64List(m_SamplesTxSpeed[macAddress]);
                    averageRxSpeedCounter = AverageOfUInt64List(m_SamplesRxSpeed[macAddress]);
                }

                return String.Format(String.Format("{0};{1}", averageTxSpeedCounter, averageRxSpeedCounter));
            }
            catch
            {
                return "0;0";
            }
        }
    }
}
