/*
 * Groups the framework services that span asset generation needs, so they can be passed around as
 * one object. Each service is handed to the constructor once and exposed through a get-only
 * property.
 */
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;
using Ion.Services.ThirdParties.Garsavik.GarsavikAssetsArchiver;

namespace Ion.Services.ThirdParties.Garsavik.GarsavikAssetsGenerator {
    internal sealed class GarsavikSpanAssetsGeneratorServices {
        public IServiceManager ServiceManager { get; }
        public ILogger Logger { get; }
        public IMetadataRecorderService MetadataRecorderService { get; }
        public ISystemService SystemService { get; }
        public IArchiveIndex ArchiveIndex { get; }
        public IStorageManager StorageManager { get; }
        public IEventManager EventManager { get; }
        public IGarsavikArchiveHandle GarsavikArchiverHandle { get; }
        public IUserCertificateManager UserCertificateManager { get; }

        /// <summary>
        /// Stores each argument as given, with no null checks, so a null service only fails later
        /// when it is used. The garsavikArchiveHandle argument becomes the GarsavikArchiverHandle
        /// property.
        /// </summary>
        public GarsavikSpanAssetsGeneratorServices(IServiceManager serviceManager, ILogger logger, IMetadataRecorderService metadataRecorderService, ISystemService systemService, IArchiveIndex archiveIndex, IStorageManager storageManager, IEventManager eventManager, IGarsavikArchiveHandle garsavikArchiveHandle, IUserCertificateManager userCertificateManager) {
            ServiceManager = serviceManager;
            Logger = logger;
            MetadataRecorderService = metadataRecorderService;
            SystemService = systemService;
            ArchiveIndex = archiveIndex;
            StorageManager = storageManager;
            EventManager = eventManager;
            GarsavikArchiverHandle = garsavikArchiveHandle;
            UserCertificateManager = userCertificateManager;
        }
    }
}
