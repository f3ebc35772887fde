/*
 * Reports storage throughput for the on-board eMMC device from its /sys/block statistics file, and
 * storage capacity from IStorageMonitor. Initialize picks the device file by board family. Each
 * GetSample call reads the sectors read and written, converts them to bytes and returns
 * bytes-per-second rates measured against the previous reading, storing both rates under
 * m_LockObj. GetLatestSample returns the most recent stored pair, and GetAdvancedInfo combines the
 * first drive's free and total space with the averaged rates from GetAverageDisk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Ion.Framework.Logging;

namespace Ion.Framework.Helpers
{
    public class LinuxStorageHelper : ResourcesHelper
    {
        //---Constants---
        private const int SECTOR_SIZE = 512;

        /// <summary>
        /// Zero-based positions of the whitespace-separated fields in the stat line; only
        /// ReadSectors (2) and WriteSectors (6) are used, each multiplied by SECTOR_SIZE, so 1000
        /// sectors are 512000 bytes.
        /// </summary>
        private enum LinuxStorageFields
        {
            ReadIos = 0,
            ReadMerges,
            ReadSectors,
            ReadTicks,
            WriteIos,
            WriteMerges,
            WriteSectors,
            WriteTicks,
            InFlight,
            IoTicks,
            TimeInQueue
        }

        //---Attributes---
        private static LinuxStorageHelper s_Instance = null;

        private FileInfo m_StorageFileSample;
        private IStorageMonitor m_StorageMonitor;

        /// <summary>
        /// Baseline state for the rate calculation; m_IsFirstPass stays true until the first
        /// successful reading.
        /// </summary>
        private bool m_IsFirstPass = true;
        private ulong m_LastReadBytes = 0;
        private ulong m_LastWriteBytes = 0;
        private DateTime m_LastTime;
        /// <summary>
        /// Read and write rates are appended in pairs, so both lists have the same length and equal
        /// indexes belong to the same sample.
        /// </summary>
        private List<ulong> m_ListSampleRead = new List<ulong>();
        private List<ulong> m_ListSampleWrite = new List<ulong>();

        //---Functions---
        //-Constructor-
        public static IStatisticResources GetInstance()
        {
            if (s_Instance == null)
            {
                s_Instance = new LinuxStorageHelper();
                // The result of Initialize is ignored. When the device file is missing, the
                // instance is still returned and GetSample answers "0;0".
                s_Instance.Initialize();
            }

            return s_Instance;   
        }

        public bool Initialize()
        {
            try
            {
                m_StorageMonitor = StorageMonitor.GetInstance();

                // Get storage device, this has currently only been tested on ION devices so should
                // be safe. For other Linux systems it might need adjusting.
                BoardInfoBoardFamily family = BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.BOARDINFO_BOARD_LOCAL);
                if (family == BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_ANDROID || family == BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_RENNEDOR_IM)
                {
                    // Intel Atom uses an EMMC device (internal) mapped to mmcblk1 and SD card mapped as mmcblk0
                    m_StorageFileSample = new System.IO.FileInfo("/sys/block/mmcblk1/stat");
                }
                else
                {
                    // Other hardware uses EMMC device mapped as mmcblk0 and does not have SD support (e.g. i.MX6).
                    m_StorageFileSample = new System.IO.FileInfo("/sys/block/mmcblk0/stat");
                }

                // Reading one line confirms that the file can be opened and read; true is returned
                // only when that succeeds.
                if (m_StorageFileSample.Exists)
                {
                    using (StreamReader sr = m_StorageFileSample.OpenText())
                    {
                        // Check we have a valid file.
                        sr.ReadLine();
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Error, e.ToString());
                return false;
            }
        }

        public override object GetSample()
        {
            try
            {
                // Refresh updates the cached Exists value, so a device file that appears or
                // disappears after Initialize is noticed.
                m_StorageFileSample.Refresh();
                if (m_StorageFileSample.Exists)
                {
                    string line = "";
                    string readLine;
                    using (StreamReader sr = m_StorageFileSample.OpenText())
                    {
                        // Keeps the last line read. An empty file leaves line empty; the field
                        // lookup below then throws and the catch block returns "0;0".
                        while ((readLine = sr.ReadLine()) != null)
                        {
                            // expecting one line statistics file
                            line = readLine;
                        }
                    }

                    string[] statsLine = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                    // This calculation has been based around documentation reference for Linux kernel 2.6.29
                    // https://www.kernel.org/doc/Documentation/block/stat.txt
                    //------------
                    //read bytes
                    //------------
                    //  - Sectors read (the 2nd field (relative to 0) converted to bytes)
                    ulong readBytes = ulong.Parse(statsLine[(Convert.ToInt32(LinuxStorageFields.ReadSectors))]) * SECTOR_SIZE;

                    //--------------
                    //write bytes
                    //--------------
                    //  - Sectors written (the 6th field (relative to 0) converted to bytes)
                    ulong writeBytes = ulong.Parse(statsLine[(Convert.ToInt32(LinuxStorageFields.WriteSectors))]) * SECTOR_SIZE;

                    StringBuilder all = new StringBuilder();

                    DateTime nowTime = DateTime.Now;

                    ulong readSpeed = 0;
                    ulong writeSpeed = 0;
                    ulong totalSpeed = 0;
                    // Example: 1000 sectors read on the previous pass and 3000 now, 2 seconds
                    // apart, gives (1536000 - 512000) / 2 = 512000 bytes per second.
                    if (m_IsFirstPass == false)
                    {
                        TimeSpan diffTime = nowTime - m_LastTime;

                        if (diffTime.TotalSeconds > 0)
                        {
                            readSpeed = (UInt64)((readBytes - m_LastReadBytes) / diffTime.TotalSeconds);
                            writeSpeed = (UInt64)((writeBytes - m_LastWriteBytes) / diffTime.TotalSeconds);
                            totalSpeed = readSpeed + writeSpeed;
                        }

                        all.AppendFormat(string.Format("{0};{1};{2}", readSpeed, writeSpeed, totalSpeed));
                    }
                    else
                    {
                        // The first reading only sets the baseline, but its zero rates are still
                        // added to the sample lists below.
                        all.Append("0;0;0");
                    }

                    m_LastReadBytes = readBytes;
                    m_LastWriteBytes = writeBytes;
                    m_LastTime = nowTime;
                    m_IsFirstPass = false;

                    lock (m_LockObj)
                    {
                        AddSampleToList(m_ListSampleRead, readSpeed);
                        AddSampleToList(m_ListSampleWrite, writeSpeed);
                    }

                    // Returns the StringBuilder itself rather than a string; its text is
                    // "read;write;total", while the failure paths return the string "0;0".
                    return all;
                }
                else
                {
                    return "0;0";
                }
            }
            catch (Exception e)
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Error, e.ToString());
                return "0;0";
            }
        }

        public override object GetLatestSample()
        {
            // Before any sample is stored the result is three zeros; after that it is the latest
            // read and write rates and their sum.
            if (m_ListSampleRead.Count == 0)
            {
                return "0;0;0";
            }
            else
            {
                int latest = m_ListSampleRead.Count - 1;

                // These values are separated by semicolons, like those used everywhere
                // else. The read and write lists are appended together under the lock, so the same
                // index matches up, but this read itself is not locked.
                return String.Format("{0};{1};{2}", m_ListSampleRead[latest], m_ListSampleWrite[latest], m_ListSampleRead[latest] + m_ListSampleWrite[latest]);
            }
        }

        public override object GetAdvancedInfo()
        {
            try
            {
                // Only the first drive reported by the storage monitor is used. Without a drive,
                // or with a blank path, the space values stay 0.
                DriveDescription drive = m_StorageMonitor.GetCurrentDrives().FirstOrDefault();
                long freeBytes = 0;
                long totalBytes = 0;
                bool isFull =false;

                if(drive != null)
                {
                    if(string.IsNullOrWhiteSpace(drive.Path) == false)
                    {
                        freeBytes = m_StorageMonitor.GetFreeSpace(drive.Path, out totalBytes);
                    }
                    isFull = drive.IsFull;
                }
                
                UInt64 size = (ulong)totalBytes;
                UInt64 used = (ulong)freeBytes; 
                String speed = GetAverageDisk();
                // The record is "SD Card;free;total;averageRead;averageWrite;-1;isFull". The
                // second field carries the value returned by GetFreeSpace, and the two averages
                // come from GetAverageDisk.
                return string.Format("SD Card;{0};{1};{2};{3};{4}", used, size, speed, -1, isFull);
            }
            catch (Exception e)
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Error, e.ToString());
                return "(No SD Card);0;0;0;-1;false";
            }
        }

        /// <summary>
        /// Averages the stored read and write rates under m_LockObj and returns them as
        /// "read;write", for example "512000;0".
        /// </summary>
        public string GetAverageDisk()
        {
            try
            {
                ulong averageRead = 0;
                ulong averageWrite = 0;

                lock(m_LockObj)
                {
                    averageRead = AverageOfUInt64List(m_ListSampleRead);
                    averageWrite = AverageOfUInt64List(m_ListSampleWrite);
                }

                return string.Format("{0};{1}", averageRead, averageWrite);
            }
            catch (Exception e)
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Error, e.ToString());
                return "0;0";
            }
        }
    }
}
