/*
 * Maps the unit's system-wide settings between system.* properties and top-level fields of the
 * cloud system configuration, and lists storage drives. GetConfig reads each mapper and the
 * current recording-capable drives into a new record. SetConfig collects a PropertyInfo for each
 * non-null incoming field and passes them, with the caller's message list, to SetAndSaveProperties
 * from the base class. It then returns a freshly read record.
 */
using Ion.Cloud.Client.Configuration;
using Ion.Cloud.Client.Interfaces;
using Ion.Framework.Helpers;
using Ion.Services.Cloud.BranoZo.Config.Param;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Services.Cloud.BranoZo.Config
{
    internal class SystemConfig : BaseConfig<SystemConfigurationV1>
    {
        private ParamMapper m_OnvifGuid;
        private ParamMapper m_Model;
        private ParamMapper m_OemCompany;
        private ParamMapper m_SerialNum;
        private ParamMapper m_FwVer;
        private ParamMapper m_Name;
        private ParamMapper m_TimeZone;
        private ParamMapper m_NtpServer;

        /// <summary>
        /// Each pair joins a fixed local property name with a top-level field name; for example,
        /// system.devicename maps to name.
        /// </summary>
        internal SystemConfig()
        {
            m_OnvifGuid = new ParamMapper("system.deviceid", "onvifGuid");
            m_Model = new ParamMapper("system.model", "model");
            m_OemCompany = new ParamMapper("system.company", "oemCompany");
            m_SerialNum = new ParamMapper("system.serialnum", "serialNum");
            m_FwVer = new ParamMapper("system.firmwareversion", "fwVer");
            m_Name = new ParamMapper("system.devicename", "name");
            m_TimeZone = new ParamMapper("system.timezone", "timeZone");
            m_NtpServer = new ParamMapper("system.ntpserver", "ntpServer");
        }

        internal override SystemConfigurationV1 GetConfig() => new SystemConfigurationV1()
        {
            OnvifGuid = m_OnvifGuid.GetConfigurationParam(),
            Model = m_Model.GetConfigurationParam(),
            OemCompany = m_OemCompany.GetConfigurationParam(),
            SerialNum = m_SerialNum.GetConfigurationParam(),
            FwVer = m_FwVer.GetConfigurationParam(),
            Name = m_Name.GetConfigurationParam(),
            TimeZone = m_TimeZone.GetConfigurationParam(),
            NtpServer = m_NtpServer.GetConfigurationParam(),
            Storage = GetStorage()
        };

        /// <summary>
        /// Storage is built from StorageMonitor on every call rather than from mappers, so it lists
        /// the drives present at that moment. Drives without RecordingSupported are left out, and
        /// an empty list means none qualify. Every storage field is read-only.
        /// </summary>
        internal List<SystemConfigurationV1Storage> GetStorage()
        {
            var storages = new List<SystemConfigurationV1Storage>();
            var recordingDrives = StorageMonitor.GetInstance()
                                                .GetCurrentDrives()
                                                .Where(x => x.RecordingSupported);
            foreach (var drive in recordingDrives)
            {
                storages.Add(new SystemConfigurationV1Storage()
                {
                    StorageId = new ConfigurationParam(drive.Path) { Readonly = true },
                    Name = new ConfigurationParam(drive.VolumeLabel) { Readonly = true },
                    TotalSize = new ConfigurationParam(drive.TotalSize) { Readonly = true }
                });
            }

            return storages;
        }

        /// <summary>
        /// Fields left null in cfg produce no property and so stay as they are. Serial number and
        /// storage are never written from here.
        /// </summary>
        internal override SystemConfigurationV1 SetConfig(SystemConfigurationV1 cfg,
                                                        List<IContextMessage> messages)
        {
            var properties = new List<PropertyInfo>();

            if (cfg.OnvifGuid != null)
            {
                properties.Add(m_OnvifGuid.GenerateNewProperty(cfg.OnvifGuid));
            }

            if (cfg.Model != null)
            {
                properties.Add(m_Model.GenerateNewProperty(cfg.Model));
            }

            if (cfg.OemCompany != null)
            {
                properties.Add(m_OemCompany.GenerateNewProperty(cfg.OemCompany));
            }

            if (cfg.FwVer != null)
            {
                properties.Add(m_FwVer.GenerateNewProperty(cfg.FwVer));
            }

            if (cfg.Name != null)
            {
                properties.Add(m_Name.GenerateNewProperty(cfg.Name));
            }

            if (cfg.TimeZone != null)
            {
                properties.Add(m_TimeZone.GenerateNewProperty(cfg.TimeZone));
            }

            if (cfg.NtpServer != null)
            {
                properties.Add(m_NtpServer.GenerateNewProperty(cfg.NtpServer));
            }

            SetAndSaveProperties(properties, messages);

            // After SetAndSaveProperties, every mapper is read again instead of echoing cfg back
            // to the caller.
            return GetConfig();
        }
    }
}
