/*
 * Holds feature identifier strings as static readonly fields: a block of "provider." names, then
 * dotted names of individual features. Because the fields are not const, their values are read at
 * run time.
 */
namespace Ion.Framework
{
    /// <summary>
    /// Constant values of feature (provider) names.
    /// </summary>
    public static class FeatureNameIds
    {
        /// <summary>
        /// Each provider value is "provider." followed by lower-case words run together; the
        /// endings differ, some plural and some singular, so use the field rather than retyping the
        /// string.
        /// </summary>
        public static readonly string ProviderAssetArchiverServices = "provider.assetarchiverservicesproviders";
        public static readonly string ProviderAnalyticServices = "provider.analyticservicesproviders";
        public static readonly string ProviderApplicationServices = "provider.applicationservicesproviders";
        public static readonly string ProviderBluetoothServices = "provider.bluetoothservicesproviders";
        public static readonly string ProviderCloudServices = "provider.cloudservicesproviders";
        public static readonly string ProviderDeviceServices = "provider.deviceservicesproviders";
        public static readonly string ProviderDistributedNetworkServices = "provider.distributeddetworkservicesproviders";
        public static readonly string ProviderExtensionServices = "provider.extensionservicesproviders";
        public static readonly string ProviderMediaServices = "provider.mediaservicesproviders";
        public static readonly string ProviderOpenJausServices = "provider.openjausservicesproviders";
        public static readonly string ProviderPortServices = "provider.portservicesproviders";
        public static readonly string ProviderZenrotoServices = "provider.zenrotoservicesprovider";
        public static readonly string ProviderSystemServices = "provider.systemservicesprovider";
        public static readonly string ProviderThirdPartiesServices = "provider.thirdpartiesservicesproviders";
        public static readonly string ProviderWebServices = "provider.webservicesproviders";

        /// <summary>
        /// From here the fields name individual features rather than providers; the values are
        /// dotted lower-case strings that do not follow the field names exactly, e.g. this one is
        /// "assets.automaticupload".
        /// </summary>
        public static readonly string garsaVikAssetAutomaticUpload = "assets.automaticupload";
        public static readonly string garsaVikAssetArchiver = "assetarchiver.garsavik";
        public static readonly string garsaVikBwc = "garsavik.bwc";
        public static readonly string garsaVikMqttClearance = "garsavik.mqtt.clearance";

        /// <summary>
        /// This is a single word with no dot, unlike every other value in this class.
        /// </summary>
        public static readonly string BranoZo = "branozo";

        public static readonly string AltetixAssetsAutomaticUpload = "altetix.assets.uploader";
        public static readonly string AltetixAssetsManagement = "altetix.assets.management";

        public static readonly string IpCamera = "ip.camera";
        public static readonly string VideoEncoder = "video.encoder";
    }
}
