/*
 * Sets up the per-input video configuration tied to VideoInputConfiguration.xml. The constructor
 * reads the local board type and product id. Then, only when the root node has child elements, it
 * guards a long list of capture, encoder and image keys with defaults. Between the guards it trims
 * a MediaAssociation ending in :0, writing the shorter value inside a TransactionScope that
 * commits only after Enlist(true) succeeds.
 */
using System;
using System.Transactions;
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("VideoInputConfiguration.xml", "configuration.xsd")]
    public class VideoInputConfiguration : Configuration
    {
        public VideoInputConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            // Both board lookups run before the root-node check, so they happen even when the root
            // is empty.
            BoardInfoBoardType localBoardType = BoardInfoWrapper.GetBoardType(BoardInfoWrapper.GetLocalBoardId());
            BoardInfoProductId productId = BoardInfoWrapper.GetProductId();

            // An empty root node leaves every key untouched, MediaAssociation included.
            if (info.RootNode.HasElements)
            {
                GenericConfigurationGuard<bool>("Enabled", true);
                GenericConfigurationGuard<string>("MotionEncoder", "h264_1");
                GenericConfigurationGuard<string>("WidescreenConversion", "stretch");
                GenericConfigurationGuard<string>("SecondEncoderSelect", "h264_2");
                GenericConfigurationGuard<string>("DigitalInputFormat", "720p");
                GenericConfigurationGuard<string>("DigitalInputAspectRatio", "na");
                GenericConfigurationGuard<string>("InputSelect", "SD");                
                GenericConfigurationGuard<string>("HdSensor", "FCB-H11");
                GenericConfigurationGuard<int>("HorizontalOffset", 0);
                GenericConfigurationGuard<int>("VerticalOffset", 0);
                if (base["MediaAssociation"] != null)
                {
                    var mediaAssociation = Convert.ToString(base["MediaAssociation"]);
                    if (mediaAssociation.EndsWith(":0"))
                    {
                        using TransactionScope ts2 = new TransactionScope(TransactionScopeOption.Required);
                        if (!Enlist(true))
                        {
                            throw new Exception("");
                        }
                        // IndexOf finds the first :0 rather than the trailing one, so everything
                        // from there on is dropped: cam:0 becomes cam, but a:0b:0 becomes a.
                        base["MediaAssociation"] = mediaAssociation.Remove(mediaAssociation.IndexOf(":0"));
                        ts2.Complete();
                    }
                }

                // The guards after the trim neither read nor depend on MediaAssociation.
                GenericConfigurationGuard<int>("North", 0);
                GenericConfigurationGuard<bool>("EdgeEnhance", false);
                GenericConfigurationGuard<int>("EdgeEnhanceStrength", 5);
                GenericConfigurationGuard<bool>("LoopbackEnable", true);
                GenericConfigurationGuard<string>("AnalogConnector", "cvbs");
                GenericConfigurationGuard<int>("TargetLuminance", 56);
                GenericConfigurationGuard<string>("WhiteBalance", "auto");
                GenericConfigurationGuard<bool>("UseSensorMotionDetection", false);
                GenericConfigurationGuard<string>("CustomName", string.Empty);
                GenericConfigurationGuard<string>("EncoderMirror", "none");
                GenericConfigurationGuard<bool>("DewarpingEnabled", false);
                GenericConfigurationGuard<int>("DistortionRatio", 1000);
            }
        }
    }
}
