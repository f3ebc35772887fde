using System;
using System.IO;
using System.Xml;

namespace Ion.Common
{
    /// <summary>
    /// The few settings of ionapp/configuration/Ion.Framework.config that Ion.Common needs before
    /// the framework is up. The file is the one the framework's ConfigurationSettings reads: an
    /// emulator element turns emulator mode on.
    /// </summary>
    internal sealed class InternalConfigurationSettings
    {
        private const string CONFIGURATION_DIRECTORY = "ionapp/configuration";
        private const string CONFIGURATION_FILE = "Ion.Framework.config";

        private static readonly object s_SyncRoot = new object();
        private static InternalConfigurationSettings s_Instance;

        private InternalConfigurationSettings(string filePath)
        {
            IsEmulator = ReadIsEmulator(filePath);
        }

        public bool IsEmulator { get; }

        public static InternalConfigurationSettings GetInstance()
        {
            lock (s_SyncRoot)
            {
                return s_Instance ?? (s_Instance = new InternalConfigurationSettings(GetConfigurationFilePath()));
            }
        }

        /// <summary>
        /// The root is the grandparent of the bin folder, as the framework's EnvironmentInfo lays it out.
        /// </summary>
        private static string GetConfigurationFilePath()
        {
            DirectoryInfo root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent?.Parent;
            return root == null ? null : Path.Combine(root.FullName, CONFIGURATION_DIRECTORY, CONFIGURATION_FILE);
        }

        private static bool ReadIsEmulator(string filePath)
        {
            if (filePath == null || !File.Exists(filePath)) return false;

            using (XmlReader reader = XmlReader.Create(filePath, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && string.Compare(reader.Name, "emulator", StringComparison.OrdinalIgnoreCase) == 0)
                        return true;
                }
            }

            return false;
        }
    }
}
