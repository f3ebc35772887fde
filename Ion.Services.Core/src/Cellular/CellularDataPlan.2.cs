/*
 * Holds the cellular data plan settings as a DataObject: four boolean block flags and two sampling
 * intervals, each published through a Property attribute under the "system" HTTP service.
 * Constructing an instance makes it the static Current and registers it with the system service's
 * metadata, so other code reaches these settings through that single shared reference. The static
 * GetDataPlanConfiguration works apart from any instance: it looks up the system service by name
 * and returns its data plan's configuration, or null.
 */
using Ion.Framework.Service;
using Ion.Framework;
using Ion.Common;
namespace Ion.Services.Core.Cellular {
    public class CellularDataPlan : DataObject {
        /// <summary>
        /// Each construction replaces Current, so Current refers to the most recently built
        /// instance. If system is null, reading Metadata throws after Current has already been
        /// replaced.
        /// </summary>
        public CellularDataPlan(ISystemService system, bool toDefault) {
            Current = this;
            system.Metadata.RegisterDataObject(this);
        }
        private bool IsGpsFeatureSupported() {
            return true;
        }
        /// <summary>
        /// Set only by the constructor; it stays null until the first instance is built.
        /// </summary>
        public static CellularDataPlan Current { get; private set; }
        /// <summary>
        /// The four block flags share one attribute shape: readable at User level, served by
        /// SystemService and marked exportable.
        /// </summary>
        [Property(ComponentAttributeName = "#.blockaudiovideostreaming", ReadAccess = PropertyAccessLevel.User, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = true)]
        public bool BlockAudioVideoStreaming { get; set; }
        [Property(ComponentAttributeName = "#.blockrecordedclip", ReadAccess = PropertyAccessLevel.User, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = true)]
        public bool BlockRecordedClip { get; set; }
        [Property(ComponentAttributeName = "#.blocksysinfo", ReadAccess = PropertyAccessLevel.User, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = true)]
        public bool BlockSysInfo { get; set; }
        [Property(ComponentAttributeName = "#.blockfirmwareupdate", ReadAccess = PropertyAccessLevel.User, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true, IsExportable = true)]
        public bool BlockFirmwareUpdate { get; set; }
        /// <summary>
        /// The declared range is 0 to 3600 seconds. Unlike the block flags, this interval and the
        /// next belong to MetadataService and are not marked exportable.
        /// </summary>
        [Property(ComponentAttributeName = "#.gpssamplingovercellular", MinValue = 0, MaxValue = 3600, MeasuringUnit = "sec", ReadAccess = PropertyAccessLevel.User, HttpServiceName = "system", ServiceName = "MetadataService", IsCodeDefined = true)]
        public int GpsSamplingOverCellular { get; set; }
        [Property(ComponentAttributeName = "#.systemresourcesamplingovercellular", MinValue = 0, MaxValue = 3600, MeasuringUnit = "sec", ReadAccess = PropertyAccessLevel.User, HttpServiceName = "system", ServiceName = "MetadataService", IsCodeDefined = true)]
        public int SystemResourceSamplingOverCellular { get; set; }
        public bool IsAllowedAudioVideoStreaming() {
            return true;
        }
        public bool IsAllowedRecordedClip() {
            return true;
        }
        public bool IsAllowedSysInfo() {
            return true;
        }
        public bool IsAllowedFirmwareUpdate() {
            return true;
        }
        /// <summary>
        /// Returns null when either the SystemService lookup or its DataPlan yields nothing, so
        /// callers must check the result before using it.
        /// </summary>
        protected static IConfiguration GetDataPlanConfiguration(bool toDefault) {
            ISystemService systemService;
            systemService = Ion.Framework.Service.Service.GetService<ISystemService>(SystemServices.SystemService);
            if(systemService != null) {
                var dataPlan = systemService.DataPlan;
                if(dataPlan != null) {
                    return dataPlan.Configuration;
                }
            }
            return null;
        }
        private bool IsLocalNetworkConnected() {
            return true;
        }
    }
}
