/*
 * Tracks a port number and keeps it as decimal text in a port.bin file under a configurable base
 * directory. GetInstance lazily creates one shared instance under a static lock, and that lock
 * also guards the file reads and writes. Setting DeviceProxyBasePath prepares the directories,
 * moves a file found at an older location, then either seeds the file with the current port or
 * loads the port from it. Setting NextPort stores the value and rewrites that file.
 */
using System;
using System.IO;

namespace Ion.BranoZo.Client
{
    internal class PortManager
    {
        ushort m_NextPortId = 49000;

        //Following is a default Windows Path
        string m_DeviceProxyBasePath = @"c:\ZenleRix\IonDevice";
        /// <summary>
        /// Instance initializers cannot read other instance fields, so these use the static base
        /// path; until DeviceProxyBasePath is set, the file path is port.bin directly in the base
        /// directory.
        /// </summary>
        string m_DeviceProxyConfigurationPath = Path.Combine(s_DeviceProxyBasePath, @"iondata\pcclient");
        string m_DeviceProxyConfigurationFilePath = Path.Combine(s_DeviceProxyBasePath, "port.bin");

        private static PortManager s_Instance = null;
        private static object s_LockObject = new object();
        private static String s_DeviceProxyBasePath = @"c:\ZenleRix\IonDevice";

        public PortManager()
        {
        }

        public static PortManager GetInstance()
        {
            // Every call takes the lock, so two threads racing on first use still get the same
            // instance.
            lock(s_LockObject)
            {
                if (s_Instance == null)
                {
                    s_Instance = new PortManager();
                }
            }
            return s_Instance;
        }

        public String DeviceProxyBasePath
        {
            set
            {
                m_DeviceProxyBasePath = value;

                //Create directory if it doesn't exist
                if (!Directory.Exists(m_DeviceProxyBasePath))
                {
                    Directory.CreateDirectory(m_DeviceProxyBasePath);
                }

                //Move config files from the old location if we've updated
                String oldConfigFilePath = Path.Combine(m_DeviceProxyBasePath, @"ionapp\configuration\port.bin");

                //Ensure proper directory exists
                m_DeviceProxyConfigurationPath = Path.Combine(m_DeviceProxyBasePath, @"iondata\pcclient");
                if (!Directory.Exists(m_DeviceProxyConfigurationPath))
                {
                    Directory.CreateDirectory(m_DeviceProxyConfigurationPath);
                }

                m_DeviceProxyConfigurationFilePath = Path.Combine(m_DeviceProxyConfigurationPath, "port.bin");

                //Move config files from the old location if we've updated
                if (File.Exists(oldConfigFilePath))
                {
                    // File.Move throws if the destination already exists, so this only succeeds
                    // when no file is at the new location yet.
                    File.Move(oldConfigFilePath, m_DeviceProxyConfigurationFilePath);
                }

                lock (s_LockObject)
                {
                    //Create config files if they don't exist
                    if (!File.Exists(m_DeviceProxyConfigurationFilePath))
                    {
                        // A new file starts with the in-memory port, 49000 unless NextPort was set
                        // earlier.
                        using (StreamWriter sw = File.CreateText(m_DeviceProxyConfigurationFilePath))
                        {
                            sw.Write(m_NextPortId.ToString());
                            sw.Close();
                        }
                    }
                    else
                    {
                        //Read it in
                        string str = File.ReadAllText(m_DeviceProxyConfigurationFilePath);
                        // Convert.ToUInt16 throws on text that is not a number or lies outside 0
                        // to 65535, such as "70000"; the contents "49005" set the port to 49005.
                        m_NextPortId = Convert.ToUInt16(str);
                    }

                }

            }
            get
            {
                return m_DeviceProxyBasePath;
            }
        }

        public ushort NextPort
        {
            get
            {
                return m_NextPortId;
            }
            set
            {
                lock (s_LockObject)
                {
                    m_NextPortId = value;
                    // File.CreateText overwrites any existing file, so it holds only the latest
                    // value.
                    using (StreamWriter sw = File.CreateText(m_DeviceProxyConfigurationFilePath))
                    {
                        sw.Write(m_NextPortId.ToString());
                        sw.Close();
                    }
                }
            }

        }
    }
}
