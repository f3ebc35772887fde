/*
 * Wraps one stored WirelessNetwork configuration record, chosen by id, and exposes its Id,
 * Enabled, SSID and PassKey as component attributes through ServiceManager. The constructor loads
 * the record, re-encrypts a passkey stored in an older format, and then registers. The passkey
 * exists in the configuration only in encrypted form, under a key taken from a fixed GUID string.
 * The getter decrypts it and the setter encrypts it.
 */
using System;
using Ion.Services.Core.Data;
using Ion.Framework.Logging;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Services.Core.Common;

namespace Ion.Services.Core
{
    public class WirelessNetwork : DataObject
    {
        private string m_Guid = new Guid("A42AFCE5-8486-4F69-AC1A-11D626217E36").ToString();

        public WirelessNetwork(int id)
        {
            m_Configuration = (WirelessNetworkConfiguration)Configuration.Retrieve(Convert.ToString(id), "WirelessNetwork", typeof(WirelessNetworkConfiguration), false);
            MigratePassKeyToAes256();
            RegisterDataObject();
        }

        /// <summary>
        /// The key is the 16 characters of the GUID's string form starting at index 1. The getter,
        /// the setter and migration all use this same key.
        /// </summary>
        private string GetPassKeyEncryptionKey()
        {
            return m_Guid.Substring(1, 16);
        }

        /// <summary>
        /// Returns early when the stored value needs no migration. On failure only the message is
        /// logged, the old value stays in place, and construction continues.
        /// </summary>
        private void MigratePassKeyToAes256()
        {
            string encryptedValue = Convert.ToString(m_Configuration["PassKey"]);
            if (!StringEncryptionUtility.RequiresMigration(encryptedValue))
            {
                return;
            }

            try
            {
                m_Configuration["PassKey"] = StringEncryptionUtility.MigrateToLatest(encryptedValue, GetPassKeyEncryptionKey());
                m_Configuration.Persist();
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.TRACE_SERVICE, TraceLevel.ERR, "WirelessNetwork failed to migrate a passkey: " + ex.Message);
            }
        }

        private void RegisterDataObject()
        {
            DataConfiguration = m_Configuration;
            // Each network registers under its own name: an Id of 3 gives
            // "system.wirelessnetwork_3".
            ComponentName = string.Format("system.wirelessnetwork_{0}", Id);
            IncludeBoardId = false;

            // Property Registration
            AddPropertyRegInfo("Enabled");
            AddPropertyRegInfo("Id");
            AddPropertyRegInfo("SSID");
            AddPropertyRegInfo("PassKey");

            // Hook into the service.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        [PropertyAttribute(ComponentAttributeName = "#.id", ReadAccess = (UInt32)IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", ReadOnly = true, IsExportable = false)]
        public override Int32 Id
        {
            get { return base.Id; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.enabled",
            ReadAccess = (UInt32)IonRole.User,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsExportable = false)]
        public override bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.ssid", ReadAccess = (UInt32)IonRole.User,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsExportable = false,
            MaxSize = 32)]
        public string SSID
        {
            get { return Convert.ToString(m_Configuration["SSID"]); }
            // The setter runs the input through StringUtility.FromXml before storing it. The
            // getter returns the stored value unchanged.
            set { m_Configuration["SSID"] = StringUtility.FromXml(value); }
        }

        [PropertyAttribute(ComponentAttributeName = "#.passkey", ReadAccess = (UInt32)IonRole.User,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsExportable = false,
            MaxSize = 64,
            IsPassword = true)]
        public string PassKey
        {
            get
            {
                // Convert.ToString turns a missing value into an empty string, and an empty string
                // is returned without decryption.
                string value = Convert.ToString(m_Configuration["PassKey"]);
                if (!string.IsNullOrEmpty(value))
                {
                    value = StringEncryptionUtility.Decrypt(value, GetPassKeyEncryptionKey());
                }
                return value;
            }

            set { m_Configuration["PassKey"] = StringEncryptionUtility.Encrypt(value, GetPassKeyEncryptionKey()); }
        }
    }
}
