/*
 * Authenticates SOAP requests that carry a WS-Security UsernameToken with a password digest, and
 * plugs into the HTTP framework through the two delegates passed to AuthModule.
 * OnAuthenticationRequired scans a complete application/soap+xml body for a Security element to
 * decide whether this module applies. OnAuthenticate then reads Username, Password, Nonce and
 * Created from that header, looks the user up in the shared access control service and rebuilds
 * the digest from the stored password. A match yields an IonPrincipal that is also set as the
 * thread's principal, while a plain-text password or an incomplete header yields a SOAP
 * NotAuthorized fault object. Both callbacks rewind the request body so later handlers can read it
 * from the start.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Http;
using Ion.Framework.Http.Authentication;
using Ion.Framework.Logging;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Xml;

namespace Ion.Services.Web.Core
{
    /// <summary>
    /// Instances hold no state of their own; the only state is static, so every module instance
    /// shares one logger and one access control service.
    /// </summary>
    public class OnVifAuthenticationModule : AuthModule
    {
        /// <summary>
        /// In this class the logger only records refused admin logins.
        /// </summary>
        private static readonly ILogger s_Logger = IonLogger.GetInstance();
        /// <summary>
        /// Serialises the constructor's check-and-assign of m_AccessCtrlSvc so that concurrent
        /// constructions don't race on it.
        /// </summary>
        private static readonly object m_SvcLock = new object();
        /// <summary>
        /// Stays null when the service manager has no AccessControlService implementing
        /// IAccessControlService; OnAuthenticate then returns null for every complete digest
        /// header.
        /// </summary>
        private static IAccessControlService m_AccessCtrlSvc = null;

        /// <summary>
        /// Constructor of class OnVifAuthenticationModule
        /// </summary>
        public OnVifAuthenticationModule()
            : base(new CustomAuthenticationHandler(OnAuthenticate), new AuthRequiredDelegate(OnAuthenticationRequired))
        {
            lock (m_SvcLock)
            {
                // Only the first non-null lookup is kept; a null result is tried again by the next
                // constructor.
                if (m_AccessCtrlSvc == null)
                {
                    m_AccessCtrlSvc = ServiceManager.GetInstance().GetService("AccessControlService") as IAccessControlService;
                }
            }
        }

        /// <summary>
        /// Function to retrieve SOAP digest authentication module name
        /// </summary>
        public override string Name
        {
            get { return "soap-digest"; }
        }

        /// <summary>
        /// Checks whether the SOAP request carries a security header
        /// </summary>
        /// <param name="request">Http request</param>
        private static bool OnAuthenticationRequired(IHttpRequest request)
        {
            // An incomplete body is not inspected, and the request counts as not needing this
            // module; the stream is left where it was.
            if (request.BodyIsComplete)
            {
                // Rewind so the scan starts at the first byte, wherever an earlier reader left the
                // stream.
                request.Body.Seek(0, SeekOrigin.Begin);
                StreamReader body = new StreamReader(request.Body, Encoding.UTF8);

                // Prefix match, so a content type that carries parameters such as charset still
                // qualifies; any other type falls through to false.
                if ((request.ContentType != null) && request.ContentType.StartsWith("application/soap+xml"))
                {
                    body.ReadToEnd();
                    request.Body.Seek(0, SeekOrigin.Begin);

                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    // With no resolver and DTDs prohibited, scanning the body never fetches
                    // external resources or processes a DTD.
                    readerSettings.XmlResolver = null;
                    readerSettings.DtdProcessing = DtdProcessing.Prohibit;

                    XmlReader xmlReader = XmlReader.Create(body, readerSettings);
                    while (xmlReader.Read())
                    {
                        // LocalName ignores the prefix, so wsse:Security or any other Security
                        // element anywhere in the body triggers authentication. The scan stops at
                        // the first match without rewinding; OnAuthenticate seeks to 0 itself
                        // before reading.
                        if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.LocalName == "Security")
                        {
                            return true;
                        }
                    }
                }
                // Rewind after a scan that found nothing, so the normal SOAP handling reads the
                // whole body.
                request.Body.Seek(0, SeekOrigin.Begin);
            }
            return false;
        }

        /// <param name="request">Http request</param>
        private static object OnAuthenticate(IHttpRequest request, ref string password, out object login)
        {
            // The result is null when there are no credentials to check or the check fails, a
            // SoapException instance when a fault should go back, and an IonPrincipal on success,
            // which is also copied to login. password is overwritten with the text read from the
            // header.
            password = null;
            login = null;

            string username = null;

            string nonce = null;
            string created = null;
            bool usernameToken = false;

            // AlwaysAuthorized doubles as "no digest seen"; only a Password element whose Type
            // ends in PasswordDigest switches it to Encrypted.
            AuthenticationMode authMode = AuthenticationMode.AlwaysAuthorized;

            // Used only by the admin restriction after parsing.
            var clientAddr = request.Headers["remote_addr"];

            // Extract the security data from the body only once it is complete
            if (request.BodyIsComplete)
            {
                request.Body.Seek(0, SeekOrigin.Begin);
                StreamReader body = new StreamReader(request.Body, Encoding.UTF8);

                if ((request.ContentType != null) && request.ContentType.StartsWith("application/soap+xml"))
                {
                    /*
                     *   Use of XmlReader
                     */
                    request.Body.Seek(0, SeekOrigin.Begin);
                    byte[] requestMessage = new byte[request.Body.Length];
                    request.Body.Read(requestMessage, 0, (int)request.Body.Length);
                    request.Body.Seek(0, SeekOrigin.Begin);

                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    // Fragment conformance lets the reader accept input with more than one
                    // top-level node; DTDs are still prohibited.
                    readerSettings.ConformanceLevel = ConformanceLevel.Fragment;
                    readerSettings.ValidationType = ValidationType.None;
                    readerSettings.DtdProcessing = DtdProcessing.Prohibit;

                    XmlReader xmlReader = XmlReader.Create(body, readerSettings);

                    bool read = xmlReader.Read();
                    bool finished = false;
                    while (read && !finished)
                    {
                        // Name includes the prefix, so EndsWith matches wsse:Security as well as
                        // an unprefixed Security. The same suffix test is used for every field
                        // below.
                        if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name.EndsWith("Security"))
                        {
                            try
                            {
                                // Parse errors from Read are swallowed here and in the loops
                                // below, and the fields captured so far are kept.
                                read = xmlReader.Read();
                            }
                            catch { }

                            // Walks the nodes inside the Security header until its end tag. Fields
                            // are matched by name suffix only, so whether they sit inside
                            // UsernameToken is not checked.
                            while (read && !finished)
                            {
                                switch (xmlReader.NodeType)
                                {
                                    case XmlNodeType.Element:
                                        if (xmlReader.Name.EndsWith("Username"))
                                        {
                                            username = xmlReader.ReadString();
                                        }
                                        else if (xmlReader.Name.EndsWith("Password"))
                                        {
                                            // A Type ending in PasswordText is rejected with a
                                            // NotAuthorized fault before any user lookup, so only
                                            // digests can succeed.
                                            if (xmlReader.MoveToAttribute("Type") && xmlReader.Value.EndsWith("PasswordText"))
                                            {
                                                return new Soap.Common.SoapException(Soap.Common.SoapErrorCode.Sender, Soap.Common.SoapErrorSubCode.NotAuthorized, Soap.Common.SoapFaultReason.SenderNotAuthorized, Soap.Common.SoapFaultDetail.SenderNotAuthorized);
                                            }
                                            else if (xmlReader.Value.EndsWith("PasswordDigest"))
                                            {
                                                authMode = AuthenticationMode.Encrypted;
                                            }
                                            // The password text is kept whatever the Type. A
                                            // Password with no digest Type leaves authMode at
                                            // AlwaysAuthorized, and the completeness check below
                                            // refuses it.
                                            password = xmlReader.ReadString();
                                        }
                                        else if (xmlReader.Name.EndsWith("Nonce"))
                                        {
                                            nonce = xmlReader.ReadString();
                                        }
                                        else if (xmlReader.Name.EndsWith("Created"))
                                        {
                                            created = xmlReader.ReadString();
                                        }
                                        else if (xmlReader.Name.EndsWith("UsernameToken"))
                                        {
                                            usernameToken = true;
                                        }
                                        break;
                                    case XmlNodeType.EndElement:
                                        if (xmlReader.Name.EndsWith("Security"))
                                        {
                                            // Ends both loops; the outer Read below still runs
                                            // once more.
                                            finished = true;
                                        }
                                        break;
                                }
                                try
                                {
                                    read = xmlReader.Read();
                                }
                                catch { }
                            }
                        }
                        try
                        {

                            read = xmlReader.Read();
                        }
                        catch { }
                    }

                    // Rewind so the SOAP handler that runs after authentication parses the body
                    // from the start.
                    request.Body.Seek(0, SeekOrigin.Begin);
                }
            }

            // When an alternative admin account exists, the name admin is refused from any address
            // not starting with 127. (IPv4 loopback). The refusal returns null, not a fault.
            if (AccessControlService.HasAltAdminUser() && username == "admin" && !clientAddr.StartsWith("127."))
            {
                s_Logger.Log(TraceModule.WEBSERVER, TraceLevel.WARNING, "User not allowed here. " + username + " " + clientAddr);
                return null;
            }

            // No Created, no Nonce, no UsernameToken and no digest means the body carries no
            // usable credentials, so null is returned instead of a fault.
            if (String.IsNullOrEmpty(created) && String.IsNullOrEmpty(nonce) && !usernameToken && authMode == AuthenticationMode.AlwaysAuthorized)
            {
                return null;
            }

            // Some pieces but not all were found; for example, a digest plus UsernameToken with no
            // Nonce gives a fault rather than null. Past this check authMode is Encrypted.
            if (String.IsNullOrEmpty(created) || String.IsNullOrEmpty(nonce) || !usernameToken || authMode == AuthenticationMode.AlwaysAuthorized)
            {
                // Incomplete soap-digest security header
                return new Soap.Common.SoapException(Soap.Common.SoapErrorCode.Sender, Soap.Common.SoapErrorSubCode.NotAuthorized, Soap.Common.SoapFaultReason.SenderNotAuthorized, Soap.Common.SoapFaultDetail.SenderNotAuthorized);
            }
            if (authMode != AuthenticationMode.AlwaysAuthorized)
            {
                // No access control service was found at construction, so no credentials can be
                // verified.
                if (m_AccessCtrlSvc == null)
                {
                    return null;
                }

                string referencePassword;
                string[] userRoles;
                // An unknown user gives null. On success, referencePassword is the stored password
                // that the digest is rebuilt from, and userRoles feeds the principal.
                if (!m_AccessCtrlSvc.GetUserByName(username, out referencePassword, out userRoles))
                {
                    return null;
                }

                // PasswordDigest handling
                if (authMode == AuthenticationMode.Encrypted)
                {
                    if (String.IsNullOrEmpty(nonce))
                    {
                        return null;
                    }
                    // WS-Security UsernameToken digest: Base64(SHA-1(nonce + Created + password)).
                    // The nonce is Base64-decoded, while Created and the password are taken as
                    // UTF-8 text.
                    byte[] decodedNonce = Convert.FromBase64String(nonce);
                    byte[] decodedPassword = Encoding.UTF8.GetBytes(referencePassword);
                    byte[] decodedCreated = Encoding.UTF8.GetBytes(created);

                    // For example, a 16-byte nonce, a 20-character Created and an 8-character
                    // ASCII password give a 44-byte buffer, with the parts at offsets 0, 16 and
                    // 36.
                    Byte[] toBeDigested = new Byte[decodedNonce.Length + decodedCreated.Length + decodedPassword.Length];
                    decodedNonce.CopyTo(toBeDigested, 0);
                    decodedCreated.CopyTo(toBeDigested, decodedNonce.Length);
                    decodedPassword.CopyTo(toBeDigested, decodedNonce.Length + decodedCreated.Length);

                    // SHA-1 yields 20 bytes, so computedPassword is a 28-character Base64 string,
                    // compared exactly and case-sensitively with the header's Password text.
                    var digest = SHA1.Create().ComputeHash(toBeDigested);
                    var computedPassword = Convert.ToBase64String(digest);

                    if (computedPassword == password)
                    {
                        // The principal is returned, put in login and set on the current thread,
                        // so later code on this thread sees the user and roles.
                        IIdentity identity = new GenericIdentity(username);
                        login = new IonPrincipal(identity, userRoles);
                        Thread.CurrentPrincipal = (IPrincipal)login;
                        return login;
                    }
                }
                // PasswordText handling
                else if (password == referencePassword)
                {
                    IIdentity identity = new GenericIdentity(username);
                    login = new IonPrincipal(identity, userRoles);
                    Thread.CurrentPrincipal = (IPrincipal)login;
                    return login;
                }
            }

            // A digest mismatch ends here with null.
            return null;
        }

        public override string[] CreateResponse(string realm, params object[] options)
        {
            // realm and options are not used; every call produces the same NotAuthorized fault as
            // a single-element array.
            var soapFault = new Soap.Common.SoapException(Soap.Common.SoapErrorCode.Sender, Soap.Common.SoapErrorSubCode.NotAuthorized, Soap.Common.SoapFaultReason.SenderNotAuthorized, Soap.Common.SoapFaultDetail.SenderNotAuthorized);
            // The fault goes out in the SOAP 1.2 envelope the ONVIF module answers with.
            return new string[] { string.Format(HttpOnVifServiceModule.SoapEnvelope, soapFault.ToString(), string.Empty) };
        }
    }
}
