/*
 * Loads a data source's configuration through the base Configuration class and, when the root node
 * has child elements, pairs each known key with a default through the base guard helpers. Two keys
 * are rewritten rather than guarded: a missing or zero StreamPort becomes 1, and a present
 * DecodingPriority other than 1 becomes 1. Each of those writes is made inside its own transaction
 * scope after the configuration enlists.
 */
using System;
using System.Transactions;
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.Common.Data
{
    /// <summary>
    /// Ties the class to the named XML data file and its schema.
    /// </summary>
    [XmlDataProvider("DataSourceConfiguration.xml", "configuration.xsd")]
    public class DataSourceConfiguration : Configuration
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info">Refer to the ConfigurationCreateInfo</param>
        public DataSourceConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            // With an empty root node nothing runs past the base constructor, so none of the
            // defaults or rewrites below apply.
            if (info.RootNode.HasElements == true)
            {
                // The default is the enum member's name, so it reads "normal" and stays in step
                // with RtspMode.
                base.GenericConfigurationGuard<string>("RtspStreamMode", RtspMode.normal.ToString());
                base.GenericConfigurationGuard<string>("StreamMode", "multicast");
                base.GenericConfigurationGuard<string>("StreamMulticastGroup", "0.0.0.0");
                base.GenericConfigurationGuard<string>("StreamMulticastSource", "0.0.0.0");

                //if StreamPort is not populated (returns null) or zero - set to 1
                if ((this["StreamPort"] == null) || (Convert.ToInt32(this["StreamPort"]) == 0))
                {
                    // Required joins an ambient transaction if one exists or else starts one, so
                    // the write commits together with any enclosing work.
                    using (TransactionScope txn = new TransactionScope(TransactionScopeOption.Required))
                    {
                        // The configuration must enlist before it is changed; if Enlist returns
                        // false the constructor throws before anything is written.
                        if (!base.Enlist(true)) throw new Exception("");

                        // Example: a stored StreamPort of 0 becomes 1, while 554 is left as it is;
                        // a value Convert.ToInt32 cannot convert makes the check above throw.
                        this["StreamPort"] = 1;

                        // Without Complete, disposing the scope rolls the write back.
                        txn.Complete();
                    }
                }

                // These three keys share their names with the IDataSourceImageCarousel properties.
                base.GenericConfigurationGuard<string>("ImageCarousel", "");
                base.GenericConfigurationGuard<int>("ImageCarouselInterval", 10);
                base.GenericConfigurationGuard<bool>("StretchCarouselImages", false);

                //Use is to maintain backwards compatibility
                base.GenericConfigurationGuard<string>("StreamAddress", string.Empty);
                base.GenericConfigurationGuard<string>("Host", string.Empty);
                base.GenericConfigurationGuard<int>("HttpPort", 80);
                base.GenericConfigurationGuard<string>("ProfileToken", string.Empty);
                // 0 equals DatasourcePtzCapabilities.None, the flags type IDataSourceOnvif uses
                // for PtzCapabilities.
                base.GenericConfigurationGuard<int>("PtzCapabilities", 0);
                base.GenericConfigurationGuard<bool>("PtzEnabled", false);
                base.GenericConfigurationGuard<string>("PtzToken", string.Empty);

                // StreamingPort is a separate key from StreamPort, with a default of 554 rather
                // than 1.
                base.GenericConfigurationGuard<int>("StreamingPort", 554);

                //Maintain backwards compatibility
                base.GenericConfigurationGuard<string>("HDProfileToken", string.Empty);
                base.GenericConfigurationGuard<string>("HDVideoSourceConfigurationToken", string.Empty);
                base.GenericConfigurationGuard<string>("HDVideoEncoderConfigurationToken", string.Empty);
                base.GenericConfigurationGuard<string>("HDStreamingMode", string.Empty);
                base.GenericConfigurationGuard<string>("SDProfileToken", string.Empty);
                base.GenericConfigurationGuard<string>("SDVideoSourceConfigurationToken", string.Empty);
                base.GenericConfigurationGuard<string>("SDVideoEncoderConfigurationToken", string.Empty);
                base.GenericConfigurationGuard<string>("SDStreamingMode", string.Empty);

                // Of the boolean keys, only ProfilesManaged defaults to true.
                base.GenericConfigurationGuard<bool>("ProfilesManaged", true);

                base.GenericConfigurationGuard<bool>("CloudEnabled", false);

                // Password alone goes through the encrypted guard rather than the generic one.
                base.EncryptedConfigurationGuard("Password", "");

                base.GenericConfigurationGuard<string>("DefaultCodec", "h264");

                // These six keys match the six AuxiliaryCommand values, and all start empty.
                base.GenericConfigurationGuard<string>("PtzCommandAux1On", string.Empty);
                base.GenericConfigurationGuard<string>("PtzCommandAux1Off", string.Empty);
                base.GenericConfigurationGuard<string>("PtzCommandAux2On", string.Empty);
                base.GenericConfigurationGuard<string>("PtzCommandAux2Off", string.Empty);
                base.GenericConfigurationGuard<string>("PtzCommandWiperOn", string.Empty);
                base.GenericConfigurationGuard<string>("PtzCommandWiperOff", string.Empty);
                base.GenericConfigurationGuard<string>("PtzCommandList", string.Empty);

                // force DecodingPriority to 1 to disable priority
                if ((this["DecodingPriority"] != null) && Convert.ToInt32(this["DecodingPriority"]) != 1)
                {
                    using (TransactionScope txn = new TransactionScope(TransactionScopeOption.Required))
                    {
                        if (!base.Enlist(true)) throw new Exception("");

                        // Example: a stored 3 becomes 1; a missing key stays missing, because the
                        // check requires a non-null value.
                        this["DecodingPriority"] = 1;

                        txn.Complete();
                    }
                }
            }

        }
    }
}
