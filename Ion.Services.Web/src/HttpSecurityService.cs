/*
 * Exposes user, role, password, certificate and device-key administration over HTTP. The
 * constructor maps command names to handler methods in VTable and resolves the access control,
 * certificate manager, web server and device security services once. Handlers read XML payloads or
 * uploaded form files, check the caller's role with ValidateSecurity, and forward the work to
 * those services. Generic list, set, reload and save requests go through Execute, which gathers
 * every component whose name begins with "security" into one transaction run against the access
 * control service. Failures are mostly turned into IonException codes, and certificate manager
 * failures are mapped to specific codes.
 */
#pragma warning disable 109

#region Using directives
using System;
using System.Xml;
using System.Security;
using System.Text;
using System.Threading;
using System.Collections;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Http;

using Ion.Common;
using Ion.Framework.Logging;
using Ion.Services.Web.Core;
using Ion.Services.Core.Common;
using Ion.Services.Core;
using Ion.Services.Cloud.Common;
#endregion

namespace Ion.Services.Web
{
    /// <summary>
    /// HTTP service registered under the "security" identifier. Each command handler takes the
    /// request context and arguments and returns the response body as a string, usually XML
    /// fragments or an empty string.
    /// </summary>
    [DisplayName("Http Security Service")]
    [Description("Http Security Service")]
    [ServiceIdentifier("security")]
    public class HttpSecurityService
        : HttpService
    {
        /// <summary>
        /// Access control service resolved in the constructor. It backs every user, role, password
        /// and hash operation and is the target of the generic configuration transaction.
        /// </summary>
        private readonly IAccessControlService m_AccessControl;
        /// <summary>
        /// Certificate manager used for signing requests and for adding, removing, listing and
        /// assigning certificates.
        /// </summary>
        private readonly IUserCertificateManager m_UserCertManager;
        private readonly IWebServer m_WebServer;
        /// <summary>
        /// Not readonly and not checked in the constructor, because SecurityKey retries the lookup
        /// when it is still null.
        /// </summary>
        private IDeviceSecurity m_DeviceSecurity;

        /// <summary>
        /// User name hidden from listings and refused by add, remove and password change.
        /// Comparisons against it are ordinal and case-sensitive.
        /// </summary>
        private readonly string USER_SYSTEM = "system";
        /// <summary>
        /// Role name hidden from the Roles listing. Its case differs from USER_SYSTEM, and the
        /// comparison is case-sensitive.
        /// </summary>
        private readonly string ROLE_SYSTEM = "System";

        /// <summary>
        /// Registers handlers before resolving services, so a missing service aborts construction
        /// only after VTable has been filled.
        /// </summary>
        public HttpSecurityService()
        {
            // In this mode only currentuser, roles and bye stay reachable; every user,
            // access-control, certificate and key command is left out of VTable.
            if (!ServiceManager.GetInstance().IsRenderUselessActive())
            {
                VTable.Add("users", Users);
                VTable.Add("adduser", AddUser);
                VTable.Add("removeuser", RemoveUser);
                VTable.Add("changepassword", ChangePassword);
                VTable.Add("changesystempassphrase", ChangeSystemPassphrase);

                VTable.Add("getaccescontrolhash", GetAccesControlHash);
                VTable.Add("updateaccescontrol", UpdateAccesControl);

                VTable.Add("getcertificatesigningrequestpath", GetCertificateSigningRequestPath);
                VTable.Add("generatecertificatesigningrequest", GenerateCertificateSigningRequest);
                VTable.Add("addusercertificate", AddUserCertificate);
                VTable.Add("removeusercertificate", RemoveUserCertificate);
                VTable.Add("assignusercertificate", this.AssignWebSrvUserCertificate);
                VTable.Add("getallusercertificatesinfo", GetAllUserCertificatesInfo);

                VTable.Add("securitykey", SecurityKey);
            }

            // These three commands are registered regardless of the mode checked above.
            VTable.Add("currentuser", CurrentUser);
            VTable.Add("roles", Roles);
            VTable.Add("bye", Bye);

            // Get the Service Manager instance in order to get the services used by this service
            m_AccessControl = (IAccessControlService)ServiceManager.GetInstance().GetService("AccessControlService");
            // The certificate manager comes from CertManager rather than the service manager, but
            // it is checked for null just like the other services.
            m_UserCertManager = CertManager.GetUserCertificateManager();
            m_WebServer = (IWebServer)ServiceManager.GetInstance().GetService("WebServerService");
            m_DeviceSecurity = ServiceManager.GetInstance().GetService("DeviceManagerService") as IDeviceSecurity;

            // Check
            if (m_UserCertManager == null || m_WebServer == null || m_AccessControl == null)
            {
                // Only the access control service, certificate manager and web server are required
                // here; the device security service may still be null at this point.
                throw new IonException("E_SERVICE_NOT_FOUND", 300, new object[] { "HttpSecurityService" });
            }
        }

        /// <summary>
        /// Reports false for the "security" and "user" components (case-insensitive) only when the
        /// access control service is missing; any other name is reported as supported.
        /// </summary>
        public override bool IsConfigurationComponentSupported(string name)
        {
            if (string.Compare(name, "security", true) == 0 && m_AccessControl == null)
            {
                return false;
            }

            if (string.Compare(name, "user", true) == 0 && m_AccessControl == null)
            {
                return false;
            }

            return true;
        }

        public override void Shutdown()
        {
        }

        /// <summary>
        /// A request whose only component is "user" bypasses the transaction path and lists users
        /// directly. Everything else goes through Execute with the list action.
        /// </summary>
        public override string ParamList(HttpContext context, HttpRequestArgs args)
        {
            if (args.HttpComponentList.Count == 1 && args.HttpComponentList[0].FullName == "user")
            {
                // Listing users requires the Administrator role, the same rule the Users command
                // applies.
                ValidateSecurity(args, IonRole.Administrator);
                IList userList = m_AccessControl.GetUsers();
                var message = new StringBuilder();
                foreach (IUser user in userList)
                {
                    // Lines are produced only for the None and soapxml response formats; for any
                    // other format the loop appends nothing and the result is empty. For example,
                    // id 3, name "op" and first role 2 give "user_3.id=3", "user_3.username=op"
                    // and "user_3.role=" followed by the IonRole name for 2, each ending in CRLF.
                    if (args.ResponseFormat == ResponseFormat.None || args.ResponseFormat == ResponseFormat.soapxml)
                    {
                        message.AppendFormat("user_{0}.id={1}\r\n", user.Id, user.Id);
                        message.AppendFormat("user_{0}.username={1}\r\n", user.Id, user.Username);
                        // Only the first role of the user is reported. It is converted to an int
                        // and then to the IonRole enum name.
                        message.AppendFormat("user_{0}.role={1}\r\n", user.Id, Enum.GetName(typeof(IonRole), Convert.ToInt32(user.Roles[0])));
                    }
                }
                return message.ToString();
            }

            return Execute(context, args, HttpConfigurationTargetConstants.ParamList);
        }

        public override string SetParams(HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.SetParams);
        }

        public override string ReloadParams(HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.ReloadParams);
        }

        public override string SaveParams(HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.SaveParams);
        }

        /// <summary>
        /// Shared by all four configuration actions. It runs the request against the access control
        /// service with the "security" prefix, then regroups the text into components when XML
        /// output was requested.
        /// </summary>
        string Execute(HttpContext context, HttpRequestArgs args, string action)
        {
            var returnResult = new StringBuilder();
            returnResult.Append(ExecuteRequestForService(context, args, action, (IService)m_AccessControl, "security"));

            if (args.RequestOutputFormat == ResquestOutputFormat.xml)
            {
                return HttpComponent.RegroupComponents(returnResult.ToString());
            }
            return returnResult.ToString();
        }

        /// <summary>
        /// Matches components by a case-insensitive, invariant-culture prefix test, so "security"
        /// and "securityFoo" both match. All matches are enlisted in a single transaction that is
        /// created on the first match. When nothing matches, no transaction runs and the result is
        /// an empty string.
        /// </summary>
        string ExecuteRequestForService(HttpContext context, HttpRequestArgs args, string action, IService service, string component)
        {
            var componentList = args.HttpComponentList;
            HttpTransaction transaction = null;

            foreach (HttpComponent comp in componentList)
            {
                if ((comp.Name.StartsWith(component, true, CultureInfo.InvariantCulture) == true))
                {
                    // The service is validated once for every matching component before that
                    // component is enlisted.
                    ValidateService(service);

                    if (transaction == null)
                    {
                        transaction = new HttpTransaction(args);
                    }

                    transaction.Enlist(comp);
                }
            }

            if (transaction != null)
            {
                return ExecuteTransactionalConfigurationAction(transaction, action, service);
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads the name from the thread principal, which is cast directly to IonPrincipal, and
        /// reports the first role returned by the access control service as an IonRole name.
        /// </summary>
        public string CurrentUser(HttpContext context, HttpRequestArgs args)
        {
            // NOTE: At this point, we're guaranteed to have been through our HTTP authentication mechanism and we're logged in.

            IonPrincipal principal = (IonPrincipal)Thread.CurrentPrincipal;

            IList roles = m_AccessControl.GetUserRoles(principal.Identity.Name);

            return string.Format("<user name='{0}' role='{1}'/>",
                principal.Identity.Name, Enum.GetName(typeof(IonRole), Convert.ToInt32(roles[0])));
        }

        /// <summary>
        /// Logs the session release with the remote address and port taken from request headers. It
        /// then clears the session through a fresh lookup of WebServerService instead of the cached
        /// m_WebServer field.
        /// </summary>
        public string Bye(HttpContext context, HttpRequestArgs args)
        {
            ((IUserAccessLogger)IonLogger.GetInstance()).Log(TraceModule.WebAuthentication, UserAccessAction.ReleaseSession,
                context.Request.Headers["remote_addr"] + " : " + context.Request.Headers["remote_port"]);

            ((IWebServer)ServiceManager.GetInstance().GetService("WebServerService")).ClearSession(context.Session);

            return string.Empty;
        }

        /// <summary>
        /// Gets a list of all users with their corresponding role. Access system is enforced.
        /// </summary>
        /// <param name="args">List of arguments of the web request.</param>
        /// <returns>$ion XML serialized string describing the current user list.</returns>
        public string Users(HttpContext context, HttpRequestArgs args)
        {
            // Check our security.
            ValidateSecurity(args, IonRole.Administrator);

            // Each user produces one XML element with id, name and first-role name, except the
            // users that the checks below hide.
            IList userList = m_AccessControl.GetUsers();
            var message = new StringBuilder();

            foreach (IUser user in userList)
            {
                // The remote address and the alternate-admin flag are evaluated again for every
                // user in the loop. Both depend only on the request and on the service state.
                IPAddressEx remoteAddress = IPAddressEx.TryParse(context.Request.Headers["remote_addr"]);
                bool altAdminExist = AccessControlService.HasAltAdminUser();
                if (user.Username != USER_SYSTEM)
                {
                    bool allowUser = true;
                    if (altAdminExist && !remoteAddress.IsIPv4Loopback && user.Username == "admin")
                    {
                        allowUser = false;
                    }
                    if (allowUser)
                    {
                        message.AppendFormat("<user id='{2}' name='{0}' role='{1}'/>", user.Username, Enum.GetName(typeof(IonRole), Convert.ToInt32(user.Roles[0])), user.Id);
                    }
                }
            }

            return message.ToString();
        }

        /// <summary>
        /// Obtains a list of all roles currently on the system. Admin access or above is required.
        /// </summary>
        /// <param name="args">List of arguments of the web request.</param>
        /// <returns>$ion XML serialized string describing the list of roles.</returns>
        public string Roles(HttpContext context, HttpRequestArgs args)
        {
            // Check our security.
            ValidateSecurity(args, IonRole.Administrator);

            IList roleList = m_AccessControl.GetRoles();

            var message = new StringBuilder();

            // Go through the list of roles and print them to string.
            foreach (string role in roleList)
            {
                // Every role name except exactly "System" is emitted as a role element.
                if (role != ROLE_SYSTEM)
                {
                    message.AppendFormat("<role name='{0}'/>", role);
                }
            }

            return message.ToString();
        }

        /// <summary>
        /// Adds a new user to the user list. Admin access or above is required.
        /// </summary>
        /// <param name="args">List of arguments of the web request.</param>
        /// <returns>Empty string.</returns>
        public string AddUser(HttpContext context, HttpRequestArgs args)
        {
            // Check our security.
            ValidateSecurity(args, IonRole.Administrator);

            string payload = args.Payload;

            var xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            // The payload is expected as security.ion/users/user elements. The resolver is set to
            // null before loading so that no external entities or DTDs are fetched.
            xmlDoc.LoadXml(payload);

            XmlNodeList userList = xmlDoc.SelectNodes("security.ion/users/user");

            var users = new List<IAccessControlUser>();
            foreach (XmlNode userNode in userList)
            {
                // Every user element must carry name, password and role. One missing attribute
                // fails the whole request, and because users are only collected here, nothing has
                // been added yet.
                if (userNode.Attributes["name"] == null ||
                    userNode.Attributes["password"] == null ||
                    userNode.Attributes["role"] == null)
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }

                // Entries named "system" are dropped without an error, so a payload that contains
                // only that user results in an empty AddUsers call.
                if (userNode.Attributes["name"].Value != USER_SYSTEM)
                {
                    // Only one role per user is accepted from the payload; it is wrapped in a
                    // one-element list to match IAccessControlUser.
                    var roles = new List<string>() { userNode.Attributes["role"].Value };
                    var user = new UserInfo { Name = userNode.Attributes["name"].Value, Password = userNode.Attributes["password"].Value, Roles = roles };
                    users.Add(user);
                }
            }

            // All collected users are passed in one call after the whole payload has been checked.
            m_AccessControl.AddUsers(users);

            return string.Empty;
        }

        /// <summary>
        /// Removes a username (and all associated roles) from the system. Admin access or above is required.
        /// </summary>
        /// <param name="args">List of arguments of the web request.</param>
        /// <returns>Empty string.</returns>
        public string RemoveUser(HttpContext context, HttpRequestArgs args)
        {
            // Check our security.
            ValidateSecurity(args, IonRole.Administrator);

            string payload = args.Payload;

            var xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(payload);

            // Removal runs in two passes. The first pass checks every entry, so one bad name
            // aborts the request before any user has been removed.
            XmlNodeList nodeList = xmlDoc.SelectNodes("security.ion/users/user");

            // check that nothing bad happens
            foreach (XmlNode userNode in nodeList)
            {
                if (userNode.Attributes["name"] == null)
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }

                // An unknown name and the "system" user produce the same error, so a caller cannot
                // tell the two cases apart.
                if (m_AccessControl.Exist(userNode.Attributes["name"].Value) == false)
                {
                    throw new IonException("E_MISSING_USERNAME", 101, new InexistantUserException());
                }

                if (userNode.Attributes["name"].Value == USER_SYSTEM)
                {
                    throw new IonException("E_MISSING_USERNAME", 101, new InexistantUserException());
                }
            }

            var users = new List<string>();
            foreach (XmlNode userNode in nodeList)
            {
                // Remove the user itself.
                users.Add(userNode.Attributes["name"].Value);
            }

            // Names are handed over together, in payload order, after validation has passed.
            m_AccessControl.RemoveUser(users);

            return string.Empty;
        }

        /// <summary>
        /// Changes the password for a user into the system. Admin access or above is required.
        /// </summary>
        /// <param name="args">List of arguments of the web request.</param>
        /// <returns>Empty string.</returns>
        public string ChangePassword(HttpContext context, HttpRequestArgs args)
        {
            // Store the current user (given the identity).
            IonPrincipal currentUser;
            try
            {
                currentUser = Thread.CurrentPrincipal as IonPrincipal;
            }
            catch (Exception)
            {
                currentUser = null;
            }

            // The user elements are selected through nested Descendants calls. The query is lazy,
            // so it is evaluated again by each of the two loops below.
            IEnumerable<XElement> userXmls = XDocument.Parse(args.Payload)
                                                    .Descendants("security.ion")
                                                    .Descendants("users")
                                                    .Descendants("user")
                                                    .Select(user => user);

            bool isSecurityInitialized = AccessControlService.IsSecurityInitialized;

            // If we are not authenticated just throw
            if (isSecurityInitialized && currentUser == null)
            {
                // Once security is initialized, a request without an IonPrincipal is refused
                // before the payload is inspected further.
                throw new SecurityException(StringTable.Load("E_NOT_AUTHORIZED"));
            }

            // Validation pass. Every entry is checked before any change is collected, so one
            // invalid name stops the whole request.
            foreach (XElement userXml in userXmls)
            {
                if (userXml.Attribute("name") == null || userXml.Attribute("password") == null)
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }

                if (!m_AccessControl.Exist(userXml.Attribute("name").Value))
                {
                    throw new IonException("E_MISSING_USERNAME", 101, new InexistantUserException());
                }

                if (userXml.Attribute("name").Value == USER_SYSTEM /* System */)
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }

                // Ensure the user that is linked to the ADMIN password
                // is not the same as the main ADMINISTRATOR
                if (!isSecurityInitialized)
                {
                    // Before security is initialized, every entry must name the main admin user;
                    // any other name is refused with a SecurityException.
                    string mainAdminUser = AccessControlService.GetMainAdminUser();

                    if (Convert.ToString(userXml.Attribute("name").Value) != mainAdminUser)
                    {
                        throw new SecurityException(StringTable.Load("E_NOT_AUTHORIZED"));
                    }
                }
            }

            var passwordChange = new List<IAccessControlPasswordChangeInfo>();
            foreach (XElement userXml in userXmls)
            {
                //when password is changed for another user that is not current user check USER_ADMIN role
                if (isSecurityInitialized && userXml.Attribute("name").Value != currentUser.Identity.Name)
                {
                    ValidateSecurity(args, IonRole.Administrator);
                }
                IAccessControlPasswordChangeInfo userAccount = new PasswordChangeInfo() { UserName = userXml.Attribute("name").Value, NewPassword = userXml.Attribute("password").Value };
                passwordChange.Add(userAccount);
            }

            // All password changes are handed over in one call, after every entry has passed the
            // checks above.
            m_AccessControl.ChangePassword(passwordChange);

            return string.Empty;
        }

        /// <summary>
        /// Changes the system passphrase. Admin access or above is required.
        /// </summary>
        /// <param name="args">List of arguments of the web request.</param>
        /// <returns>Empty string.</returns>
        public string ChangeSystemPassphrase(HttpContext context, HttpRequestArgs args)
        {
            // Check our security
            ValidateSecurity(args, IonRole.Administrator);

            string payload = args.Payload;

            var xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(payload);
            // The payload must contain security.ion/system with newpassphrase and oldpassphrase
            // attributes. They are passed in that order, new first.
            XmlNode systemNode = xmlDoc.SelectSingleNode("security.ion/system");

            m_AccessControl.ChangeSystemPassphrase(systemNode.Attributes["newpassphrase"].Value, systemNode.Attributes["oldpassphrase"].Value);

            return string.Empty;
        }

        /// <summary>
        /// Administrator role and an SSL response stream are both required before the
        /// access-control hash is returned as Base64 text.
        /// </summary>
        public string GetAccesControlHash(HttpContext context, HttpRequestArgs args)
        {
            // Check our security
            ValidateSecurity(args, IonRole.Administrator);

            //check that request is made over SSL
            if (!(context.Response.ResponseStream is HttpServer.HttpSslStream))
            {
                throw new SecurityException(StringTable.Load("E_NOT_AUTHORIZED"));
            }

            return Convert.ToBase64String(m_AccessControl.GetAccessControlHash());
        }

        /// <summary>
        /// Replaces the access-control data with the users in the payload. It has the same role and
        /// SSL requirements as the hash command.
        /// </summary>
        public string UpdateAccesControl(HttpContext context, HttpRequestArgs args)
        {
            //check security
            // Check our security
            ValidateSecurity(args, IonRole.Administrator);

            //check that request is made over SSL
            if (!(context.Response.ResponseStream is HttpServer.HttpSslStream))
            {
                throw new SecurityException(StringTable.Load("E_NOT_AUTHORIZED"));
            }

            string payload = args.Payload;

            var xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(payload);

            XmlNodeList userList = xmlDoc.SelectNodes("security.ion/users/user");

            var users = new List<IAccessControlUser>();
            foreach (XmlNode userNode in userList)
            {
                // The same three attributes are required as in AddUser, but here the "system" name
                // is not filtered out, so every entry is passed on.
                if (userNode.Attributes["name"] == null ||
                    userNode.Attributes["password"] == null ||
                    userNode.Attributes["role"] == null)
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }

                var roles = new List<string>() { userNode.Attributes["role"].Value };
                var user = new UserInfo { Name = userNode.Attributes["name"].Value, Password = userNode.Attributes["password"].Value, Roles = roles };
                users.Add(user);
            }

            m_AccessControl.UpdateAccessControl(users);

            return string.Empty;
        }

        /// <summary>
        /// Returns a csr element whose url is "/csr/" followed by the file name of the manager's
        /// signing request path. Any exception while building it, such as a null or invalid path,
        /// yields an empty string instead of an error.
        /// </summary>
        public string GetCertificateSigningRequestPath(HttpContext context, HttpRequestArgs args)
        {
            //check security
            // Check our security
            ValidateSecurity(args, IonRole.Administrator);

            try
            {
                var csr = new FileInfo(m_UserCertManager.CertificateSigningRequestPath);

                return String.Format(
@"<csr name='" + csr.Name + "' url='/csr/" + csr.Name + "'/>");
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Reads the subject fields and a Base64 password from security.ion/csr, asks the
        /// certificate manager to generate the signing request for this board's serial number, and
        /// returns the request file name, URL and contents. Every failure inside the try block
        /// becomes E_REQUEST_INVALID_QUERYSTRING.
        /// </summary>
        public string GenerateCertificateSigningRequest(HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.Administrator);

            try
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(args.Payload);
                XmlNode systemNode = xmlDoc.SelectSingleNode("security.ion/csr");

                // All seven attributes must be present. A missing one causes a null dereference,
                // which the catch below turns into the generic request error.
                string strCommonName = StringUtility.FromXml(systemNode.Attributes["commonname"].Value);
                string strOrganization = StringUtility.FromXml(systemNode.Attributes["organization"].Value);
                string strOrganizationUnit = StringUtility.FromXml(systemNode.Attributes["organizationunit"].Value);
                string strCountry = StringUtility.FromXml(systemNode.Attributes["country"].Value);
                string strStateOrProvince = StringUtility.FromXml(systemNode.Attributes["stateorprovince"].Value);
                string strLocality = StringUtility.FromXml(systemNode.Attributes["locality"].Value);
                string strPassword = StringUtility.FromXml(systemNode.Attributes["password"].Value);
                
                // The subject is built before the common name is checked, so an invalid common
                // name still fails only at the checks below.
                var x509Subject = new CertificateSubject(strCountry, strStateOrProvince, strLocality, strOrganization, strOrganizationUnit, strCommonName);

                // The common name must be 1 to 64 characters. For example, a name of 65 characters
                // is rejected, and so is an empty one.
                if (string.IsNullOrEmpty(strCommonName))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }

                // Validating the length of the common name
                // Accordingly to the IETF spec (validity of prepositions not verified). CN can be bounded from 1 to 64 characters
                if (strCommonName.Length > 64)
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }
                
                // decode password
                byte[] drb = System.Convert.FromBase64String(strPassword);
                strPassword = System.Text.Encoding.UTF8.GetString(drb);


                var boardInfoString = new BoardInfoString();
                // The local board's serial number string is filled in by reference and passed as
                // the first argument of the request generation.
                BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoWrapper.GetLocalBoardId(), ref boardInfoString);

                String strCsrPath = m_UserCertManager.GenerateCertificateSigningRequest(boardInfoString.value, x509Subject, strPassword);

                var csr = new FileInfo(strCsrPath);

                var xmlStringContent = File.ReadAllText(strCsrPath);
                // true xml content
                xmlStringContent = xmlStringContent.Replace("\r\n", "");

                return string.Format(
                    @"<csr name='" + csr.Name + "' url='/csr/" + csr.Name + "' content='" + xmlStringContent + "' />");
            }
            catch (Exception)
            {
                // This catch also replaces the IonExceptions thrown by the common-name checks, so
                // every failure reaches the caller with the same code.
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }
        }

        /// <summary>
        /// Enforces the certificate limit, then chooses an import path from the number and
        /// extension of the uploaded files.
        /// </summary>
        public string AddUserCertificate(HttpContext context, HttpRequestArgs args)
        {
            //check security
            // Check our security
            ValidateSecurity(args, IonRole.Administrator);

            int numCert = m_UserCertManager.GetCertificates().Count(cert => !cert.IsAutoGenerated);
            if (numCert >= m_UserCertManager.MaxCertificateCount)
                throw new IonException("E_TOO_MANY_CERTIFICATES", 101);
            try
            {
                HttpForm frm = context.Request.Form;
                string[] s = frm.GetFiles();

                // Validate and possibly import user certificate
                // Three files expected: certificate, password, and certificate type.
                if (s != null && s.Length == 3)
                    AddUserFileAndPassCertificate(context);
                else if (s != null && s.Length == 2 && (s[0].EndsWith(".crt") || s[0].EndsWith(".cer")))
                    AddUserFileRootCertificate(context);
                else if (s != null && s.Length == 2 && (s[0].EndsWith(".pfx") || s[0].EndsWith(".p12")))
                    AddUserFileAndPassCertificate(context);
                else
                    throw new IonException(String.Format("E_INVALID_NUMBER_OF_FILES {0}", s == null ? "null" : s.Length.ToString()));

            }
            catch (IonException)
            {
                // IonExceptions from the import helpers, such as the password or certificate
                // errors, reach the caller unchanged; anything else becomes the generic error.
                throw;
            }
            catch (Exception)
            {
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            return string.Empty;
        }

        /// <summary>
        /// Expects the certificate as the first uploaded file and a Base64 password file as the
        /// second, with an optional Base64 role file as the third. The thumbprint is read before
        /// the certificate is added and is written to the access log afterward.
        /// </summary>
        public string AddUserFileAndPassCertificate(HttpContext context)
        {
            try
            {
                HttpForm frm = context.Request.Form;
                string[] s = frm.GetFiles();

                // Validate and possibly import user certificate
                // First certificate should be the certificate, second the password
                using (var file = frm.GetFile(s[0]))
                {

                    string pass = "";
                    using (var fileToUp = frm.GetFile(s[1]))
                    {
                        using (var sr = File.OpenText(fileToUp.Filename))
                        {
                            // The password file is trimmed, Base64-decoded as UTF-8 and trimmed
                            // again. An empty result is refused with code 434.
                            pass = sr.ReadToEnd().Trim();
                            // decode password
                            byte[] drb = System.Convert.FromBase64String(pass);
                            pass = System.Text.Encoding.UTF8.GetString(drb).Trim();
                            if (string.IsNullOrEmpty(pass))
                                throw new IonException("E_CERTIFICATE_PASSWORD_REQUIRED", 434);
                        }
                    }
                    CertificateRole certificateRole;
                    // With only two files no role is uploaded, and the Standard role is used.
                    if (2 == s.Length)
                        certificateRole = CertificateRole.Standard;
                    else
                    {
                        using (var roleFile = frm.GetFile(s[2]))
                        {
                            using (var sr = File.OpenText(roleFile.Filename))
                            {
                                var encodedRole = sr.ReadToEnd().Trim();
                                var bytes = System.Convert.FromBase64String(encodedRole);
                                var stringRole = System.Text.Encoding.UTF8.GetString(bytes).Trim();

                                // The role file goes through the same trim, Base64 and UTF-8
                                // decoding as the password before its name is parsed.
                                certificateRole = CertificateRoleNames.Parse(stringRole);
                            }
                        }
                    }

                    // Opening the certificate with the password here means a wrong password fails
                    // before the manager is called; that failure ends in the generic catch, not
                    // the certificate mapping.
                    string thumbprint = GetCertificateThumbprint(file.Filename, pass);

                    // Add the certificate
                    m_UserCertManager.AddCertificate(file.Filename, file.UploadFilename, pass, certificateRole);
                    ((IUserAccessLogger)IonLogger.GetInstance()).Log(TraceModule.WebAuthentication, UserAccessAction.AddCertificate, thumbprint);

                }
            }
            catch (CertManagerException ex)
            {
                // Certificate manager failures are converted to their specific codes by
                // GetCertificateIonException.
                throw GetCertificateIonException(ex);
            }
            catch (IonException)
            {
                throw;
            }
            catch (Exception)
            {
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            return string.Empty;
        }

        /// <summary>
        /// Imports a certificate without a password. The first uploaded file is the certificate and
        /// the second is a Base64 role file.
        /// </summary>
        public void AddUserFileRootCertificate(HttpContext context)
        {
            try
            {
                HttpForm frm = context.Request.Form;
                string[] s = frm.GetFiles();

                // Validate and possibly import root certificate
                // First certificate should be the certificate, second the usage type
                using (var file = frm.GetFile(s[0]))
                {

                    CertificateRole certificateRole;
                    using (var roleFile = frm.GetFile(s[1]))
                    {
                        using (var sr = File.OpenText(roleFile.Filename))
                        {
                            // Unlike the other role file read, the text is not trimmed before
                            // Base64 decoding; only the decoded string is trimmed.
                            var encodedRole = sr.ReadToEnd();
                            var decodedRole = System.Convert.FromBase64String(encodedRole);
                            var stringRole = System.Text.Encoding.UTF8.GetString(decodedRole).Trim();

                            certificateRole = CertificateRoleNames.Parse(stringRole);
                        }
                    }

                    // A null password makes GetCertificateThumbprint open the file without a
                    // password.
                    string thumbprint = GetCertificateThumbprint(file.Filename, null);

                    // Add the certificate
                    if (certificateRole == CertificateRole.MilestoneSsl)
                    {
                        m_UserCertManager.AddMilestoneSslCertificate(file.Filename, file.UploadFilename);
                    }
                    else
                    {
                        m_UserCertManager.AddWifiRootCertificate(file.Filename, file.UploadFilename);
                    }
                    ((IUserAccessLogger)IonLogger.GetInstance()).Log(TraceModule.WebAuthentication, UserAccessAction.AddCertificate, thumbprint);
                }
            }
            catch (Exception)
            {
                // Every failure here, including certificate manager errors and IonExceptions, is
                // replaced by the generic request error; the caller's IonException catch then
                // passes it on.
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }
        }

        /// <summary>
        /// Each security.ion/certificate element needs a thumbprint and a role. Entries are removed
        /// and logged one at a time in payload order, so entries removed before a failing one stay
        /// removed.
        /// </summary>
        public string RemoveUserCertificate(HttpContext context, HttpRequestArgs args)
        {
            //check security
            // Check our security
            ValidateSecurity(args, IonRole.Administrator);

            try
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(args.Payload);
                XmlNodeList certificateList = xmlDoc.SelectNodes("security.ion/certificate");
                foreach (XmlNode certificateNode in certificateList)
                {
                    if (certificateNode.Attributes["thumbprint"] == null || certificateNode.Attributes["role"] == null)
                    {
                        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                    }

                    // The role is parsed from its wire name; a role that cannot be parsed ends in
                    // the generic error.
                    CertificateRole certificateRole = CertificateRoleNames.Parse(certificateNode.Attributes["role"].Value);
                    m_UserCertManager.RemoveCertificate(certificateNode.Attributes["thumbprint"].Value, certificateRole);
                    ((IUserAccessLogger)IonLogger.GetInstance()).Log(TraceModule.WebAuthentication, UserAccessAction.RemoveCertificate, certificateNode.Attributes["thumbprint"].Value);
                }
            }
            catch (Exception)
            {
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            return string.Empty;
        }

        /// <summary>
        /// Assigns each listed thumbprint to the web server in payload order. Certificate manager
        /// failures are mapped to specific codes, and a missing thumbprint ends as the generic
        /// error.
        /// </summary>
        public string AssignWebSrvUserCertificate(HttpContext context, HttpRequestArgs args)
        {
            //check security
            // Check our security
            ValidateSecurity(args, IonRole.Administrator);

            try
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(args.Payload);
                XmlNodeList certificateList = xmlDoc.SelectNodes("security.ion/certificate");
                foreach (XmlNode certificateNode in certificateList)
                {
                    if (certificateNode.Attributes["thumbprint"] == null)
                    {
                        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                    }

                    // Each successful assignment is logged with its thumbprint before the next
                    // entry is processed.
                    m_UserCertManager.AssignWebServerCertificate(certificateNode.Attributes["thumbprint"].Value);
                    ((IUserAccessLogger)IonLogger.GetInstance()).Log(TraceModule.WebAuthentication, UserAccessAction.AssignCertificate, certificateNode.Attributes["thumbprint"].Value);
                }
            }
            catch (CertManagerException ex)
            {
                throw GetCertificateIonException(ex);
            }
            catch (Exception)
            {
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            return string.Empty;
        }

        /// <summary>
        /// An empty or null password loads the file without one; otherwise the certificate is
        /// loaded with the password as exportable. The certificate object is disposed once its
        /// thumbprint has been read.
        /// </summary>
        private static string GetCertificateThumbprint(string path, string password)
        {
            using (var cert = string.IsNullOrEmpty(password) ? new X509Certificate2(path) : new X509Certificate2(path, password, X509KeyStorageFlags.Exportable))
            {
                return cert.Thumbprint;
            }
        }

        /// <summary>
        /// Returns the exception instead of throwing it, so that callers can write "throw
        /// GetCertificateIonException(ex)". Known reasons map to codes 426 to 433, and any other
        /// reason maps to code 101.
        /// </summary>
        private static IonException GetCertificateIonException(CertManagerException exception)
        {
            switch (exception.Reason)
            {
                case CertManagerExceptionReason.UnsupportedCertificateAlgorithm:
                    return new IonException("E_UNSUPPORTED_CERTIFICATE_ALGORITHM", 426);
                case CertManagerExceptionReason.InvalidAssetSigningCertificate:
                    return new IonException("E_INVALID_ASSET_SIGNING_CERTIFICATE", 427);
                case CertManagerExceptionReason.MissingPrivateKey:
                    return new IonException("E_MISSING_PRIVATE_KEY", 428);
                case CertManagerExceptionReason.ExpiredCertificate:
                    return new IonException("E_EXPIRED_CERTIFICATE", 429);
                case CertManagerExceptionReason.KeyPairMismatch:
                    return new IonException("E_KEY_PAIR_MISMATCH", 430);
                case CertManagerExceptionReason.InvalidCertificateUsage:
                    return new IonException("E_INVALID_CERTIFICATE_USAGE", 431);
                case CertManagerExceptionReason.InvalidCertificateRole:
                    return new IonException("E_INVALID_CERTIFICATE_ROLE", 432);
                case CertManagerExceptionReason.CertificateNotFound:
                    return new IonException("E_CERTIFICATE_NOT_FOUND", 433);
                default:
                    return new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }
        }

        /// <summary>
        /// Returns a certificateLimits element with the manager's maximum, followed by one
        /// certificate element per certificate, each on its own line. Any exception while building
        /// the list becomes the generic error.
        /// </summary>
        public string GetAllUserCertificatesInfo(HttpContext context, HttpRequestArgs args)
        {
            //check security
            // Check our security
            ValidateSecurity(args, IonRole.Administrator);

            try
            {
                List<CertificateInfo> ltInfo = m_UserCertManager.GetCertificates();
                var strContent = new StringBuilder();

                strContent.AppendLine(string.Format(@"<certificateLimits maximum='{0}'/>",
                    m_UserCertManager.MaxCertificateCount));

                foreach (var cert in ltInfo)
                {
                    strContent.AppendLine(string.Format(@"<certificate name='{0}' expiration='{1:yyyy-MM-dd}' filename='{2}' thumbprint='{3}' role='{4}' active='{5}' autoGenerated='{6}'/>",
                        StringUtility.ToXml(cert.Name), cert.Expiration, StringUtility.ToXml(cert.Filename), cert.Thumbprint, CertificateRoleNames.ToWireValue(cert.Role), cert.IsActive.ToString().ToLowerInvariant(), cert.IsAutoGenerated.ToString().ToLowerInvariant()));
                }

                return strContent.ToString();
            }
            catch (Exception)
            {
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }
        }

        /// <summary>
        /// Requires Administrator and a "key" argument, then writes that argument to the device
        /// security service. The lookup is retried when the constructor did not find the service.
        /// The response is always empty.
        /// </summary>
        public string SecurityKey(HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.Administrator);
            ValidateToken("key", args);

            // Stores result
            var resultingMessage = new StringBuilder();

            try
            {

                if (m_DeviceSecurity == null)
                    m_DeviceSecurity = ServiceManager.GetInstance().GetService("DeviceManagerService") as IDeviceSecurity;

                // Throwing a bare exception here routes a missing service into the catch below,
                // which reports it as E_REQUEST_INVALID_QUERYSTRING.
                if (m_DeviceSecurity == null)
                    throw new System.Exception();

                m_DeviceSecurity.SecurityKey = args["key"];

            }
            catch (System.Exception)
            {
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            // Nothing is ever appended to the builder, so this returns an empty string.
            return resultingMessage.ToString();
        }

        /// <summary>
        /// Carries one user name and new password pair into IAccessControlService.ChangePassword.
        /// </summary>
        private class PasswordChangeInfo : IAccessControlPasswordChangeInfo
        {
            public string UserName { get; set; }
            public string NewPassword { get; set; }
        }

        /// <summary>
        /// Carries one user's name, password and role list into AddUsers and UpdateAccessControl;
        /// this file fills Roles with exactly one entry.
        /// </summary>
        private class UserInfo : IAccessControlUser
        {
            public string Name { get; set; }
            public string Password { get; set; }
            public List<string> Roles { get; set; }
        }
    }
}
