/*
 * Exercises AccessControlService through the shared service manager. The constructor clears caches
 * and deletes the store files, then registers a fresh service under SystemServicesProvider and
 * fetches it back by name. Dispose unregisters it and cleans again, so each test starts from the
 * default store. One test adds a user and logs in through the digest module, building a client
 * header from the module's own challenge. The other checks password rules, duplicate names, role
 * numbers and removal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Http.Authentication;
using Ion.Framework.Service;
using Ion.Services.Core.Authentication;
using Ion.Services.Core.Common;
using Ion.Services.Core.Data;
using Xunit;

namespace Ion.Services.Core.Tests
{
    /// <summary>
    /// AccessControlService registered in the service manager as the system provider registers
    /// it, over its default user store (AccessControl.xml written from the part's resources).
    /// </summary>
    public class AccessControlServiceTests : IDisposable
    {
        /// <summary>
        /// Must match the realm given to CreateResponse and Authenticate and hashed by Encrypt, or
        /// every login fails.
        /// </summary>
        private const string Realm = "Ion";
        /// <summary>
        /// Files in the database directory that Cleanup deletes, so that the service rebuilds its
        /// default store.
        /// </summary>
        private static readonly string[] s_Files = { "AccessControl.xml", "AccessControlConfiguration.xml" };

        private readonly AccessControlService m_Service;

        private class NewUser : IAccessControlUser
        {
            public string Name { get; set; }
            public string Password { get; set; }
            public List<string> Roles { get; set; }
        }

        public AccessControlServiceTests()
        {
            // Runs before registering so that leftover caches or files from an earlier test don't
            // carry over.
            Cleanup();
            ServiceManager.GetInstance().RegisterService(new AccessControlService(), "SystemServicesProvider");
            m_Service = (AccessControlService)ServiceManager.GetInstance().GetService("AccessControlService");
        }

        public void Dispose()
        {
            ServiceManager.GetInstance().UnregisterService("AccessControlService", true, true);
            Cleanup();
        }

        private static void Cleanup()
        {
            // The caches are cleared as well as the files, so nothing loaded earlier is reused.
            Configuration.ClearCache();
            TransactedXmlDocument.ClearCache();
            User.ClearCache();
            foreach (string file in s_Files)
            {
                string path = Path.Combine(EnvironmentInfo.GetDatabaseDirectory().FullName, file);
                if (File.Exists(path))
                    File.Delete(path);
            }
        }

        private static NewUser Operator(string password)
        {
            return new NewUser { Name = "operator1", Password = password, Roles = new List<string> { "Poweruser" } };
        }

        /// <summary>
        /// Answers the challenge of the module as an HTTP client does (RFC 2617, qop=auth, MD5).
        /// </summary>
        private static object Login(AccessControlDigestAuthenticationModule module, string user, string password)
        {
            // Index 1 of the returned array is taken as the challenge header value that carries
            // the nonce.
            string challenge = module.CreateResponse(Realm)[1];
            string nonce = Regex.Match(challenge, "nonce=\"([^\"]+)\"").Groups[1].Value;
            // The nonce count and client nonce are fixed, and they must equal the nc and cnonce
            // written into the header below, because the response hash covers them.
            string response = DigestAuthentication.Encrypt(Realm, user, password, "GET", "/services/system.ion", "auth", nonce, "00000001", "0a4f113b");
            string header = string.Format("Digest username=\"{0}\", realm=\"{1}\", nonce=\"{2}\", uri=\"/services/system.ion\", qop=auth, nc=00000001, cnonce=\"0a4f113b\", response=\"{3}\", algorithm=MD5",
                user, Realm, nonce, response);
            object[] options;
            return module.Authenticate(header, Realm, "GET", out options);
        }

        [Fact]
        public void UserAddedAuthenticatesWithDigestAndWrongPasswordIsRefused()
        {
            Assert.True(m_Service.AddUsers(new List<IAccessControlUser> { Operator("Sunny-Day42") }));

            AccessControlDigestAuthenticationModule module = new AccessControlDigestAuthenticationModule(null);
            object login = Login(module, "operator1", "Sunny-Day42");
            Assert.NotNull(login);
            // The principal's roles are role numbers as strings, so Poweruser is checked by its
            // integer value; the other test expects "4" from GetUserRoles for the same role.
            Assert.True(((System.Security.Principal.IPrincipal)login).IsInRole(((int)IonRole.Poweruser).ToString()));

            // A wrong password and an unknown user both come back as null rather than throwing.
            Assert.Null(Login(module, "operator1", "Sunny-Day43"));
            Assert.Null(Login(module, "nobody", "Sunny-Day42"));
        }

        [Fact]
        public void UserRulesAreKept()
        {
            // Too short, and too few character classes, for the default rule.
            Assert.False(m_Service.AddUsers(new List<IAccessControlUser> { Operator("Ab1!") }));
            // Neither rejected attempt may leave a partial user behind, as the Exist check
            // confirms.
            Assert.False(m_Service.AddUsers(new List<IAccessControlUser> { Operator("onlylowercase") }));
            Assert.False(m_Service.Exist("operator1"));

            Assert.True(m_Service.AddUsers(new List<IAccessControlUser> { Operator("Sunny-Day42") }));
            // A name stands once.
            Assert.False(m_Service.AddUsers(new List<IAccessControlUser> { Operator("Sunny-Day42") }));
            Assert.Equal(new[] { "4" }, m_Service.GetUserRoles("operator1"));

            // The main administrator of the default store stays.
            Assert.True(m_Service.Exist(AccessControlService.GetMainAdminUser()));
            // Removing the main administrator is refused, so the default store keeps its
            // administrator.
            Assert.False(m_Service.RemoveUser(new List<string> { AccessControlService.GetMainAdminUser() }));
            Assert.True(m_Service.RemoveUser(new List<string> { "operator1" }));
            Assert.False(m_Service.Exist("operator1"));
        }
    }
}
