/*
 * Measures network throughput per interface from the kernel's rx_bytes and tx_bytes counters.
 * Initialize reads the interface names from numbered service properties and builds, for each name,
 * its two counter paths and empty speed lists. GetSample reads both counters for each interface,
 * turns the change since the previous call into per-second rates, stores them and returns one
 * record per interface. GetLatestSample and GetAverageInterface reread the stored rates without
 * touching the files. All per-interface dictionaries share the same keys and are guarded by
 * m_StatisticLock, and the speed lists are also updated and averaged under m_LockObj.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Service;

namespace Ion.Framework.Helpers
{
    public class LinuxNetworkHelper : ResourcesHelper
    {
        //---Constants---
        private const string c_NetworkPath = "/sys/class/net/";

        //---Attributes---
        private static LinuxNetworkHelper s_Instance = null;

        /// <summary>
        /// Interfaces in the order they were discovered; this order sets the order of the records
        /// in GetSample and GetLatestSample output.
        /// </summary>
        private List<string> m_NetworkNames = new List<string>();

        private Dictionary<string, string> m_NetworkFilePathReceived = new Dictionary<string, string>();

        private Dictionary<string, string> m_NetworkFilePathTransmit = new Dictionary<string, string>();

        /// <summary>
        /// True for an interface until one successful read has stored a baseline, and set back to
        /// true after a read fails, so the next reading only rebuilds the baseline.
        /// </summary>
        private Dictionary<string, bool> m_IsFirstPass = new Dictionary<string, bool>();

        private Dictionary<String, DateTime> m_LastTime = new Dictionary<String, DateTime>();

        /// <summary>
        /// The last counter readings, already multiplied by 8, together with the time they were
        /// taken in m_LastTime, form the baseline for the next rate.
        /// </summary>
        private Dictionary<string, UInt64> m_LastRxValue = new Dictionary<String, UInt64>();

        private Dictionary<String, UInt64> m_LastTxValue = new Dictionary<String, UInt64>();

        private Dictionary<String, List<UInt64>> m_SamplesTxSpeed = new Dictionary<string, List<ulong>>();

        private Dictionary<String, List<UInt64>> m_SamplesRxSpeed = new Dictionary<string, List<ulong>>();

        /// <summary>
        /// Guards the interface list and every per-interface dictionary; where both locks are
        /// needed in this class, it is taken before m_LockObj.
        /// </summary>
        private readonly object m_StatisticLock = new object();

        //---Functions---
        //-Constructor-
        public static IStatisticResources GetInstance()
        {
            if (s_Instance == null)
            {
                s_Instance = new LinuxNetworkHelper();
                s_Instance.Initialize();
            }
            
            return s_Instance;
        }

        public bool Initialize()
        {
            try
            {
                // Clearing first lets Initialize run again without duplicating names in
                // m_NetworkNames, since names are appended with Add.
                ResetSampling();

                lock (m_StatisticLock)
                {
                    // The properties system.networkinterface_1.internalname through _19 are
                    // probed, stopping at the first missing one, so at most 19 interfaces are
                    // tracked and a gap in the numbering hides the interfaces after it.
                    for (int i = 1; i < 20; i++)
                    {
                        String networPormation = String.Format("system.networkinterface_") + i + ".internalname";
                        PropertyDescription interfaceName = ServiceManager.GetInstance().GetPropertyDescription(networPormation);

                        if (interfaceName == null)
                            break;
                        else 
                        {
                            string networkName = Convert.ToString(interfaceName.Value);
                            // Each name maps to its statistics files under /sys/class/net; for
                            // example, eth0 maps to /sys/class/net/eth0/statistics/rx_bytes.
                            string networkRead = c_NetworkPath + networkName + "/statistics/rx_bytes";
                            string networkTransmit = c_NetworkPath + networkName + "/statistics/tx_bytes";

                            m_NetworkFilePathTransmit[networkName] = networkTransmit;
                            m_NetworkFilePathReceived[networkName] = networkRead;
                            m_SamplesTxSpeed[networkName] = new List<ulong>();
                            m_SamplesRxSpeed[networkName] = new List<ulong>();
                            m_NetworkNames.Add(Convert.ToString(interfaceName.Value));
                        }
                    }

                    foreach (var item in m_NetworkNames)
                    {
                        m_IsFirstPass[item] = true;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Error, e.ToString());
                return false;
            }
        }

        public override object GetSample()
        {

            StringBuilder all = new StringBuilder();

            lock (m_StatisticLock)
            {
                foreach (string item in m_NetworkNames)
                {
                    // The time is taken per interface just before its files are read, so each rate
                    // divides by that interface's own elapsed time.
                    DateTime nowTime = DateTime.Now;

                    // Both counters are multiplied by 8, so baselines and speeds are in bits
                    // rather than bytes.
                    try
                    {
                        //------------
                        //transmit bytes
                        //------------
                        UInt64 txBytes = (UInt64.Parse(System.IO.File.ReadAllText(m_NetworkFilePathTransmit[item]))) * 8;

                        //--------------
                        //receive bytes
                        //--------------
                        UInt64 rxBytes = (UInt64.Parse(System.IO.File.ReadAllText(m_NetworkFilePathReceived[item]))) * 8;

                        // Example: a tx counter that rises from 1000 to 1500 bytes, stored as 8000
                        // and 12000, over 2 seconds gives a txSpeed of 2000 bits per second. With
                        // a zero or negative interval the speeds stay 0 but are still recorded.
                        if (m_IsFirstPass[item] == false)
                        {
                            UInt64 txSpeed = 0;
                            UInt64 rxSpeed = 0;
                            UInt64 total = 0;

                            TimeSpan diffTime = nowTime - m_LastTime[item];

                            if (diffTime.TotalSeconds > 0)
                            {
                                txSpeed = (UInt64)((txBytes - m_LastTxValue[item]) / diffTime.TotalSeconds);
                                rxSpeed = (UInt64)((rxBytes - m_LastRxValue[item]) / diffTime.TotalSeconds);

                                total = txSpeed + rxSpeed;
                            }

                            lock (m_LockObj)
                            {
                                AddSampleToList(m_SamplesTxSpeed[item], txSpeed);
                                AddSampleToList(m_SamplesRxSpeed[item], rxSpeed);
                            }

                            // The record has six fields, because the average contributes two:
                            // name;tx;rx;total;averageTx;averageRx followed by '|'.
                            // GetAverageInterface takes m_StatisticLock again on this thread,
                            // which the reentrant lock allows.
                            String averageNetwork = GetAverageInterface(item);

                            all.Append(string.Format("{0};{1};{2};{3};{4}|", item, txSpeed, rxSpeed, total, averageNetwork));

                        }
                        else
                        {
                            // The first reading only sets the baseline; it reports zeros in the
                            // same six-field layout and adds no samples.
                            all.Append(item + ";0;0;0;0;0|");
                        }

                        // Baselines are updated only after both files were read and parsed, so a
                        // failure leaves the previous baseline untouched.
                        m_LastTime[item] = nowTime;
                        m_LastTxValue[item] = txBytes;
                        m_LastRxValue[item] = rxBytes;
                        m_IsFirstPass[item] = false;
                    }
                    catch (IOException)
                    {
                        // An I/O failure, such as a counter file that no longer exists, adds no
                        // record for that interface this round and restarts its baseline.
                        m_IsFirstPass[item] = true;
                    }
                    catch(Exception e)
                    {
                        IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Error, e.ToString());
                        // Other failures, including a name missing from the dictionaries, are
                        // logged and add a placeholder record named Network.
                        all.Append("Network;0;0;0;0;0|");
                        m_IsFirstPass[item] = true;
                    }
                }
            }

            if (all.Length != 0)
            {
                // Drops the trailing '|' so that '|' only separates records and the text ends with
                // the last record.
                all = all.Remove(all.Length - 1, 1);
            }

            return all.ToString();
        }

        /// <summary>
        /// Forgets all interfaces, baselines, sample lists and the inherited sample list. GetSample
        /// returns an empty string until Initialize discovers the interfaces again.
        /// </summary>
        public override void ResetSampling()
        {
            lock (m_StatisticLock)
            {
                m_IsFirstPass.Clear();
                m_LastRxValue.Clear();
                m_LastTxValue.Clear();
                m_LastTime.Clear();
                m_SamplesRxSpeed.Clear();
                m_SamplesTxSpeed.Clear();
                m_NetworkFilePathReceived.Clear();
                m_NetworkFilePathTransmit.Clear();
                m_ListOfSamples.Clear();
                m_NetworkNames.Clear();
            }
        }

        public override object GetLatestSample()
        {

            StringBuilder all = new StringBuilder();

            lock (m_StatisticLock)
            {
                foreach (string item in m_NetworkNames)
                {
                    UInt64 txSpeed = 0;
                    UInt64 rxSpeed = 0;
                    String averageNetwork = "0";

                    // Strips the prefix "Local Area Connection - " from the name reported here,
                    // while GetSample reports the name unchanged.
                    String networkNameSample = item.Replace("Local Area Connection - ", "");

                    var rxList = m_SamplesRxSpeed[item];

                    // Rx and tx samples are added together under the locks, so a non-empty rx list
                    // means the tx list also has a latest entry; rxList is then reused for the tx
                    // list.
                    if (rxList.Count == 0)
                    { 
                        all.Append(networkNameSample + ";0;0;0;0;0|");
                    }
                    else
                    {
                        rxSpeed = rxList[rxList.Count - 1];
                        rxList = m_SamplesTxSpeed[item];
                        txSpeed = rxList[rxList.Count - 1];

                        averageNetwork = GetAverageInterface(item);
                        all.Append(string.Format("{0};{1};{2};{3};{4}|", networkNameSample, txSpeed, rxSpeed, rxSpeed + txSpeed, averageNetwork));
                    }
                }
            }

            return all.ToString();
        }

        /// <summary>
        /// Returns the averages of the stored tx and rx speeds as "tx;rx". An unknown interface
        /// name throws inside the try block and yields "0;0".
        /// </summary>
        public String GetAverageInterface(String networkName)
        {
            try
            {
                ulong averageTransmit = 0;
                ulong averageRecevie = 0;

                lock (m_StatisticLock)
                {
                    lock (m_LockObj)
                    {
                        averageTransmit = AverageOfUInt64List(m_SamplesTxSpeed[networkName]);
                        averageRecevie = AverageOfUInt64List(m_SamplesRxSpeed[networkName]);
                    }
                }

                return String.Format(string.Format("{0};{1}", averageTransmit, averageRecevie));
            }
            catch (Exception e)
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Error, e.ToString());
                return "0;0";
            }
        }
    }
}
