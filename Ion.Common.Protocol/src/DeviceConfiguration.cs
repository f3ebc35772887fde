/*
 * Builds the device configuration from its XML-backed store. When the root node has children, each
 * missing key gets a default: an empty string for the text settings and false for Secured. Each
 * default is written in its own transaction scope that is completed immediately. The first
 * exception stops any remaining defaults and is only logged, so construction still succeeds with
 * whatever was already written.
 */
using System;
using System.Transactions;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Framework.Logging;

namespace Ion.Common.Protocol
{
    /// <summary>
    /// Implémentation de la classe DeviceConfiguration
    /// </summary>
    [XmlDataProvider("DeviceConfiguration.xml", "configuration.xsd")]
    public sealed class DeviceConfiguration : Configuration
    {
        public DeviceConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            // With an empty root node, no defaults are added.
            if (info.RootNode.HasElements)
            {
                try
                {

                    // Only null counts as missing; an existing value, including an empty string,
                    // is left alone.
                    if (this["Model"] == null)
                    {
                        // Required joins any ambient transaction, so the write then commits only
                        // when that outer transaction does. Disposing without Complete rolls it
                        // back.
                        using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                        {
                            this["Model"] = string.Empty;
                            // Complete must come before disposal, or the default is discarded.
                            scope.Complete();
                        }
                    }

                    if (this["SerialNumber"] == null)
                    {
                        using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                        {
                            this["SerialNumber"] = string.Empty;
                            scope.Complete();
                        }
                    }

                    if (this["Url"] == null)
                    {
                        using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                        {
                            this["Url"] = string.Empty;
                            scope.Complete();
                        }
                    }

                    if (this["ProtocolVersion"] == null)
                    {
                        using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                        {
                            this["ProtocolVersion"] = string.Empty;
                            scope.Complete();
                        }
                    }
                    if (this["StreamingUri"] == null)
                    {
                        using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                        {
                            this["StreamingUri"] = string.Empty;
                            scope.Complete();
                        }
                    }
                    if (this["PrimaryH264Profile"] == null)
                    {
                        using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                        {
                            this["PrimaryH264Profile"] = string.Empty;
                            scope.Complete();
                        }
                    }
                    if (this["SecondaryH264Profile"] == null)
                    {
                        using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                        {
                            this["SecondaryH264Profile"] = string.Empty;
                            scope.Complete();
                        }
                    }
                    if (this["PrimaryMJPEGProfile"] == null)
                    {
                        using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                        {
                            this["PrimaryMJPEGProfile"] = string.Empty;
                            scope.Complete();
                        }
                    }
                    if (this["MacAddress"] == null)
                    {
                        using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                        {
                            this["MacAddress"] = string.Empty;
                            scope.Complete();
                        }
                    }
                    if (this["Secured"] == null)
                    {
                        using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                        {
                            // This is the only boolean setting; every other key defaults to an
                            // empty string.
                            this["Secured"] = false;
                            scope.Complete();
                        }
                    }


                }
                catch (Exception e)
                {
                    // After an exception, keys checked later keep their null values.
                    IonLogger.GetInstance().Log(TraceModule.eLOG_VIDEOPROVISION, e);
                }

            }
        }
    }
}
