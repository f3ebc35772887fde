/*
 * Web server configuration bound to WebServerConfiguration.xml that fills missing entries with
 * defaults when it is constructed. A missing ServerDirectory marks a fresh configuration: the
 * whole block of server, TLS, authentication and discovery keys is then written from application
 * Settings in one transaction. The keys after that block are checked one at a time, each in its
 * own TransactionScope, so a file that lacks only some of them gets just those. AuthenticationMode
 * is also normalised to "Digest" whenever it matches that value case-insensitively. All of this
 * runs in one try with an empty catch, so the first exception silently stops every later default
 * while construction still succeeds.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Services.Web.Properties;
using System;
using System.Transactions;

namespace Ion.Services.Web.Data
{
    [XmlDataProvider("WebServerConfiguration.xml", "configuration.xsd")]
    public sealed class WebServerServiceConfiguration : Configuration
    {
        public WebServerServiceConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            try
            {
                // ServerDirectory alone stands for the whole block. If it is present, none of the
                // other twelve keys in the block are checked, even when some of them are missing.
                if (base["ServerDirectory"] == null)
                {
                    using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        if (!base.Enlist(true))
                        {
                            // A failed enlist throws into the empty catch at the end, which skips
                            // every default below.
                            throw new Exception(Referenced.CannotEnlistTransaction);
                        }
                        // All thirteen values come from Settings and commit together when Complete
                        // is called.
                        base["ServerDirectory"] = Settings.Default.ConfigurationDefault_ServerDirectory;
                        base["ServerIP"] = Settings.Default.ConfigurationDefault_ServerIP;
                        base["ServerPort"] = Settings.Default.ConfigurationDefault_ServerPort;
                        base["SslServerPort"] = Settings.Default.ConfigurationDefault_SslServerPort;
                        base["UseHTTPS"] = Settings.Default.ConfigurationDefault_UseHTTPS;
                        base["AcceptHttpsOnly"] = Settings.Default.ConfigurationDefault_AcceptHttpsOnly;
                        base["Pkcs12File"] = Settings.Default.ConfigurationDefault_Pkcs12File;
                        base["CertificateFile"] = Settings.Default.ConfigurationDefault_CertificateFile;
                        base["PrivateKeyFile"] = Settings.Default.ConfigurationDefault_PrivateKeyFile;
                        base["PrivateKeyPassword"] = Settings.Default.ConfigurationDefault_PrivateKeyPassword;
                        base["SSLProtocols"] = Settings.Default.ConfigurationDefault_SSLProtocols;
                        base["AuthenticationMode"] = Settings.Default.ConfigurationDefault_AuthenticationMode;
                        base["DiscoveryDomain"] = Settings.Default.ConfigurationDefault_DiscoveryDomain;
                        transactionScope.Complete();
                    }
                }
                // AuthenticationMode is passed to the guard helper with None as its default.
                base.GenericConfigurationGuard<string>("AuthenticationMode", AuthenticationMode.None.ToString());
                // The comparison ignores case, so a stored "DIGEST" or "digest" matches. The block
                // then rewrites it as the enum name, for example "DIGEST" becomes "Digest". Any
                // other mode is left untouched.
                if (string.Equals(Convert.ToString(base["AuthenticationMode"]), AuthenticationMode.Digest.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        if (!base.Enlist(true))
                        {
                            throw new Exception(Referenced.CannotEnlistTransaction);
                        }
                        base["AuthenticationMode"] = AuthenticationMode.Digest.ToString();
                        transactionScope.Complete();
                    }
                }
                BoardInfoBoard boardValue = BoardInfoBoard.ION2010;
                BoardInfoWrapper.GetBoardType(out boardValue);
                // True is written only when the key is absent, so a stored false survives.
                if (base["EnablePsia"] == null)
                {
                    using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        base["EnablePsia"] = true;
                        transactionScope.Complete();
                    }
                }
                if (base["EnableLantedorApi"] == null)
                {
                    using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        base["EnableLantedorApi"] = true;
                        transactionScope.Complete();
                    }
                }
                // Each WebSocket port, flag and mode below is taken from Settings only when its
                // own key is null.
                if (base["WebSocketPort"] == null)
                {
                    using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        base["WebSocketPort"] = Settings.Default.ConfigurationDefault_WebSocketPort;
                        transactionScope.Complete();
                    }
                }
                if (base["WebSocketSslPort"] == null)
                {
                    using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        base["WebSocketSslPort"] = Settings.Default.ConfigurationDefault_WebSocketSslPort;
                        transactionScope.Complete();
                    }
                }
                if (base["WebSocketEnabled"] == null)
                {
                    using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        base["WebSocketEnabled"] = Settings.Default.ConfigurationDefault_WebSocketEnabled;
                        transactionScope.Complete();
                    }
                }
                if (base["WebSocketSecureEnabled"] == null)
                {
                    using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        base["WebSocketSecureEnabled"] = Settings.Default.ConfigurationDefault_WebSocketSecureEnabled;
                        transactionScope.Complete();
                    }
                }
                if (base["WebSocketAuthenticationMode"] == null)
                {
                    using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        base["WebSocketAuthenticationMode"] = Settings.Default.ConfigurationDefault_WebSocketAuthenticationMode;
                        transactionScope.Complete();
                    }
                }

                // The nonce timeout default comes from Settings, with no unit applied here.
                if (base["HttpDigestNonceTimeout"] == null)
                {
                    using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        base["HttpDigestNonceTimeout"] = Settings.Default.ConfigurationDefault_HttpDigestNonceTimeout;
                        transactionScope.Complete();
                    }
                }
                // Both the key name and its default value are read from Settings instead of being
                // written as literals.
                base.GenericConfigurationGuard<bool>(Settings.Default.ConfigurationDefault_AllowMD5_Tag, Settings.Default.ConfigurationDefault_AllowMD5_Value);
                // The FTP server the web server starts (EnableFtp, FtpServerPort).
                base.GenericConfigurationGuard<bool>("EnableFtp", true);
                base.GenericConfigurationGuard<ushort>("FtpServerPort", 21);

                // Failed-authentication throttling defaults to enabled, with a delay value of 180
                // and a limit of 3 attempts, each filled only if it is absent.
                if (base["EnableAuthenticationDelayOnFailure"] == null)
                {
                    using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        base["EnableAuthenticationDelayOnFailure"] = true;
                        transactionScope.Complete();
                    }
                }
                if (base["AuthenticationDelayOnFailure"] == null)
                {
                    using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        // 180 is stored as a plain int; nothing here fixes its unit.
                        base["AuthenticationDelayOnFailure"] = 180;
                        transactionScope.Complete();
                    }
                }
                if (base["AuthenticationFailureAttempts"] == null)
                {
                    using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        base["AuthenticationFailureAttempts"] = 3;
                        transactionScope.Complete();
                    }
                }
            }
            catch { }
        }
    }
}
