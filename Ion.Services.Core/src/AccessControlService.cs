namespace Ion.Services.Core
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text.RegularExpressions;
    using System.Transactions;

    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Service;
    using Ion.Services.Core.Data;
    using Ion.Services.Core.Common;

    /// <summary>
    /// Category GUID, identifier and the Mandatory mark are read as metadata; changing them changes
    /// how the service is registered, not its behaviour here.
    /// </summary>
    [ServiceVersion("1.0")]
    [ServiceConfiguration("Ion.Services.Core.Data.AccessControlServiceConfiguration, Ion.Services.Core")]
    [ServiceCategory("C25D585D-0073-4CA5-9D84-0FD076C74253")]
    [Mandatory]
    [EventPublisher("AccessControl/UserRemoved")]
    [HealthCheck("AccessControlService", "Access Control Service", "internalservice", "Internal Services", HealthCheckState.unknown)]
    [System.ComponentModel.DisplayName("Access Control Service")]
    [System.ComponentModel.Description("Access Control Service")]
    [ServiceIdentifier("AccessControlService")]
    public sealed class AccessControlService : BaseService, IAccessControlService, IEventSubscribers
    {
        #region private_fields
        private const string c_MainAdminUser = "admin";
        private static AccessControlService s_Instance;
        private readonly object m_UsersLock = new object();
        #endregion private_fields

        #region internal_fields
        #endregion internal_fields

        #region public_constructor
        public AccessControlService()
        {
            s_Instance = this;
        }
        #endregion public_constructor

        #region public_methods

        /// <summary>
        /// The service manager calls this form: it keeps the reset flag and creates the user store
        /// and the configuration (InitializeDatabase below).
        /// </summary>
        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
        {
            return base.InitializeDatabase(resetConfiguration, toDefault);
        }

        /// <summary>
        /// Writes AccessControl.xml (the users) and AccessControlConfiguration.xml from their
        /// defaults when they are missing, then reads them.
        /// </summary>
        public override bool InitializeDatabase()
        {
            CreateDatabase(new string[] { "AccessControl.xml", "AccessControlConfiguration.xml" }, new string[] { "AccessControl", "AccessControlConfiguration" }, Resource.ResourceManager);
            m_Configuration = Configuration.Retrieve("AccessControlService", GetType().Name, typeof(AccessControlServiceConfiguration), false);
            User.RefreshAll();
            return m_Configuration != null;
        }

        public override bool Initialize()
        {
            return base.Initialize();
        }

        /// <summary>
        /// The password bounds are checked together before anything is stored.
        /// </summary>
        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            PrevalidateProperties(properties);
            return base.SetProperties(properties);
        }

        /// <summary>
        /// Refuses a minimum password length above the maximum, taking the values not in the
        /// request from the configuration.
        /// </summary>
        private void PrevalidateProperties(List<PropertyDescription> properties)
        {
            int min = PasswordValidationMinLength, max = PasswordValidationMaxLength;
            foreach (var pd in properties)
            {
                if (pd.Name == "PasswordValidationMinLength")
                {
                    min = Convert.ToInt32(pd.Value);
                }
                else if (pd.Name == "PasswordValidationMaxLength")
                {
                    max = Convert.ToInt32(pd.Value);
                }
            }
            if (min > max)
            {
                throw new IonException("E_INVALID_ARGUMENT", 110);
            }
        }

        public override void Shutdown()
        {
        }

        public override bool Validate()
        {
            return true;
        }

        /// <summary>
        /// The service has no instance components.
        /// </summary>
        public override string[] GetInstanceNames(string componentName)
        {
            return null;
        }

        #endregion public_methods

        #region public_properties
        
        /// <summary>
        /// PossibleValues names the private property below by string, so renaming that property
        /// silently breaks the lookup.
        /// </summary>
        [Property(IsCodeDefined = true,
            ComponentAttributeName = "#.authenticationmethod",
            PossibleValues = "AuthenticationMethodPossibleValues",
            IsPossibleValuesDynamic = true,
            ReadAccess = 1,
            HttpServiceName = "security",
            ServiceName = "AccessControlService")]
        public string AuthenticationMethod
        {
            get
            {
                // The caller check runs before anything is returned, so a call from outside a
                // loaded service fails here rather than receiving a value.
                CrossDomain.VerifyFromService(CrossDomainController.LoadedServiceTypes);
                return Convert.ToString(m_Configuration["AuthenticationMethod"]);
            }
            set
            {
                // The setter performs the same caller check before it stores the method.
                CrossDomain.VerifyFromService(CrossDomainController.LoadedServiceTypes);
                IonAuthenticationMethod method;
                if (!Enum.TryParse(value, true, out method))
                {
                    throw new IonException("E_INVALID_ARGUMENT", 110);
                }
                m_Configuration["AuthenticationMethod"] = method.ToString();
            }
        }

        private string AuthenticationMethodPossibleValues
        {
            get
            {
                return string.Join(",", Enum.GetNames(typeof(IonAuthenticationMethod)));
            }
        }

        private string SystemPassphraseInternal
        {
            get 
            {
                return Convert.ToString(m_Configuration["SystemPassphrase"]);
            }
            set 
            {
                m_Configuration["SystemPassphrase"] = value;
            }
        }

        /// <summary>
        /// Read and write need level 1000 here, against 1 or 4 for the other properties, so this
        /// flag is the most restricted setting shown.
        /// </summary>
        [Property(IsCodeDefined = true, ComponentAttributeName = "#.securityinitialized", ReadAccess = 1000, WriteAccess = 1000, HttpServiceName = "security", ServiceName = "AccessControlService")]
        public bool SecurityInitialized
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["SecurityInitialized"]);
            }
            set
            {
                m_Configuration["SecurityInitialized"] = value;
            }
        }

        [Property(IsCodeDefined = true, ComponentAttributeName = "#.passwordvalidationrule",
             ReadAccess = 4, ReadOnly = true, HttpServiceName = "security", ServiceName = "AccessControlService")]
        public string PasswordValidationRule
        {
            get
            {
                return SystemConstants.DefaultPasswordValidationPattern;
            }
        }

        /// <summary>
        /// The attribute bounds the value to 4 through 32.
        /// </summary>
        [Property(IsCodeDefined = true, ComponentAttributeName = "#.passwordvalidationminlength",
            MinValue = 4, MaxValue = 32,
            ReadAccess = 4, HttpServiceName = "security", ServiceName = "AccessControlService")]
        public int PasswordValidationMinLength
        {
            get
            {
                return Convert.ToInt32(m_Configuration["PasswordValidationMinLength"]);
            }
            set
            {
                m_Configuration["PasswordValidationMinLength"] = value;
            }
        }

        /// <summary>
        /// Same 4 to 32 bounds as the minimum length; SetProperties keeps the minimum at or below
        /// the maximum.
        /// </summary>
        [Property(IsCodeDefined = true, ComponentAttributeName = "#.passwordvalidationmaxlength", 
            MinValue = 4, MaxValue = 32,
            ReadAccess = 4, HttpServiceName = "security", ServiceName = "AccessControlService")]
        public int PasswordValidationMaxLength
        {
            get
            {
                return Convert.ToInt32(m_Configuration["PasswordValidationMaxLength"]);
            }
            set
            {
                m_Configuration["PasswordValidationMaxLength"] = value;
            }
        }

        /// <summary>
        /// How many of the four character classes (upper case, lower case, digit, other) a
        /// password must hold.
        /// </summary>
        public int PasswordValidationMinRule
        {
            get
            {
                return Convert.ToInt32(m_Configuration["PasswordValidationMinRule"]);
            }
            private set
            {
                m_Configuration["PasswordValidationMinRule"] = value;
            }
        }

        public int PasswordValidationMaxRule
        {
            get
            {
                return 4;
            }
        }

        [Property(IsCodeDefined = true, ComponentAttributeName = "#.passwordvalidationrulehint", 
             ReadAccess = 4, ReadOnly = true, HttpServiceName = "security", ServiceName = "AccessControlService")]
        public string PasswordValidationRuleHint
        {
            get
            {
                return string.Format("{0} to {1} characters, with at least {2} of: upper case letter, lower case letter, digit, other character",
                    PasswordValidationMinLength, PasswordValidationMaxLength, PasswordValidationMinRule);
            }
        }

        /// <summary>
        /// Static, so it can be read without an instance: the SecurityInitialized flag of the
        /// running service, false before it is started.
        /// </summary>
        public static bool IsSecurityInitialized 
        {
            get 
            {
                return s_Instance?.m_Configuration != null && s_Instance.SecurityInitialized;
            }
        }

        #endregion public_properties

        #region public_implementation_IAccessControlService_interface

        /// <summary>
        /// The users (IUser), by id.
        /// </summary>
        public IList GetUsers()
        {
            return User.ListAll().Cast<User>().OrderBy(u => u.Id).ToList();
        }

        /// <summary>
        /// Names of the roles a user can have.
        /// </summary>
        public IList GetRoles()
        {
            return Enum.GetNames(typeof(IonRole)).Where(r => r != IonRole.System.ToString()).ToList();
        }

        public bool AddUsers(List<IAccessControlUser> usersToAdd)
        {
            return InternalAddUsers(usersToAdd, false);
        }

        /// <summary>
        /// Removes the users; the main administrator cannot be removed. Each removal is published
        /// as AccessControl/UserRemoved.
        /// </summary>
        public bool RemoveUser(List<String> usernames)
        {
            lock (m_UsersLock)
            {
                if (usernames == null || usernames.Any(n => n == GetMainAdminUser() || User.Retrieve(n) == null))
                {
                    return false;
                }

                foreach (var name in usernames)
                {
                    User.Retrieve(name).Remove();
                    var args = new EventManagerArgs("AccessControlService");
                    args["username"] = name;
                    RaiseOnEventFired("security", "AccessControl/UserRemoved", args);
                    EventManager.GetInstance().Fire(this, "AccessControl/UserRemoved", args);
                }
            }
            return true;
        }

        /// <summary>
        /// Changes the passwords; every new password must follow the password rule, else nothing
        /// is changed.
        /// </summary>
        public bool ChangePassword(List<IAccessControlPasswordChangeInfo> UpdateInfo)
        {
            lock (m_UsersLock)
            {
                if (UpdateInfo == null || UpdateInfo.Any(i => User.Retrieve(i.UserName) == null || !IsPasswordValid(i.NewPassword)))
                {
                    return false;
                }

                foreach (var info in UpdateInfo)
                {
                    User.Retrieve(info.UserName).ChangePassword(info.NewPassword);
                }
            }
            return true;
        }

        /// <summary>
        /// Gives the users a new random password (GenerateSystemPassword), which only the system
        /// knows, so they must be given one again before they can log in.
        /// </summary>
        public bool ResetPassword(List<string> usernames)
        {
            lock (m_UsersLock)
            {
                if (usernames == null || usernames.Any(n => User.Retrieve(n) == null))
                {
                    return false;
                }

                foreach (var name in usernames)
                {
                    User.Retrieve(name).ChangePassword(GenerateSystemPassword());
                }
            }
            return true;
        }
        
        /// <summary>
        /// Replaces the roles (role names) of the user; the main administrator keeps the
        /// administrator role.
        /// </summary>
        public bool ChangeRoles(String username, String[] roles)
        {
            lock (m_UsersLock)
            {
                var user = User.Retrieve(username);
                if (user == null || roles == null)
                {
                    return false;
                }
                if (username == GetMainAdminUser() && !roles.Contains(IonRole.Administrator.ToString()))
                {
                    return false;
                }

                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    user.Roles = roles;
                    scope.Complete();
                }
            }
            return true;
        }

        /// <summary>
        /// The role values of the user, as the role store keeps them ("16", ...), or null for an
        /// unknown user.
        /// </summary>
        public string[] GetUserRoles(string username)
        {
            return User.Retrieve(username)?.Roles.Cast<string>().ToArray();
        }

        /// <summary>
        /// Password and role values of the user, for the authentication modules; false for an
        /// unknown user, whose out values are then null.
        /// </summary>
        public bool GetUserByName(string username, out String password, out String[] roles)
        {
            password = null;
            roles = null;
            var user = string.IsNullOrEmpty(username) ? null : User.Retrieve(username);
            if (user == null)
            {
                return false;
            }
            password = user.Password;
            roles = user.Roles.Cast<string>().ToArray();
            return true;
        }

        /// <summary>
        /// Changes the system passphrase when the old one matches.
        /// </summary>
        public bool ChangeSystemPassphrase(String newPassphrase, String oldPassphrase)
        {
            if (string.IsNullOrEmpty(newPassphrase) || oldPassphrase != SystemPassphraseInternal)
            {
                return false;
            }

            using (var scope = new TransactionScope(TransactionScopeOption.Required))
            {
                m_Configuration.Enlist(true);
                SystemPassphraseInternal = newPassphrase;
                scope.Complete();
            }
            return true;
        }

        public bool Exist(String username)
        {
            return !string.IsNullOrEmpty(username) && User.Retrieve(username) != null;
        }

        /// <summary>
        /// SHA-256 of the user store, so two devices can tell whether their users match.
        /// </summary>
        public byte[] GetAccessControlHash()
        {
            var file = Path.Combine(EnvironmentInfo.GetDatabaseDirectory().FullName, "AccessControl.xml");
            using (var sha = SHA256.Create())
            {
                return sha.ComputeHash(File.Exists(file) ? File.ReadAllBytes(file) : new byte[0]);
            }
        }

        #endregion public_implementation_IAccessControlService_interface

        #region internal_fields
        #endregion internal_fields

        #region other_public_methods

        /// <summary>
        /// Brings the users in line with the given list (replication): unknown users are added,
        /// the password and roles of known users are replaced. The password rule does not apply,
        /// since the users come from a device where it was checked.
        /// </summary>
        public void UpdateAccessControl(List<IAccessControlUser> UpdateUserInformation)
        {
            if (UpdateUserInformation == null)
            {
                return;
            }

            lock (m_UsersLock)
            {
                var newUsers = new List<IAccessControlUser>();
                foreach (var info in UpdateUserInformation)
                {
                    var user = User.Retrieve(info.Name);
                    if (user == null)
                    {
                        newUsers.Add(info);
                        continue;
                    }
                    user.ChangePassword(info.Password);
                    using (var scope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        user.Roles = info.Roles;
                        scope.Complete();
                    }
                }
                if (newUsers.Count > 0)
                {
                    InternalAddUsers(newUsers, true);
                }
            }
        }

        #endregion other_public_methods

        #region private_methods

        private bool InternalAddUsers(List<IAccessControlUser> usersToAdd, bool ignoreSecurityRules)
        {
            lock (m_UsersLock)
            {
                if (usersToAdd == null || usersToAdd.Count == 0)
                {
                    return false;
                }

                // All or nothing: one unknown role, existing name or bad password refuses the lot.
                foreach (var info in usersToAdd)
                {
                    if (string.IsNullOrEmpty(info.Name) || Exist(info.Name) || usersToAdd.Count(u => u.Name == info.Name) > 1)
                    {
                        return false;
                    }
                    if (info.Roles == null || info.Roles.Any(r => !Enum.IsDefined(typeof(IonRole), r)))
                    {
                        return false;
                    }
                    if (!ignoreSecurityRules && !IsPasswordValid(info.Password))
                    {
                        return false;
                    }
                }

                int firstId = Convert.ToInt32(m_Configuration["LastUserId"]) + 1;
                var added = User.CreateNew(firstId, usersToAdd);
                if (added == null || added.Count != usersToAdd.Count)
                {
                    return false;
                }

                using (var scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    m_Configuration.Enlist(true);
                    m_Configuration["LastUserId"] = firstId + usersToAdd.Count - 1;
                    scope.Complete();
                }
            }
            return true;
        }

        /// <summary>
        /// A password is valid when its length is within the bounds and it holds at least
        /// PasswordValidationMinRule of the four character classes.
        /// </summary>
        private bool IsPasswordValid(string password)
        {
            if (password == null || password.Length < PasswordValidationMinLength || password.Length > PasswordValidationMaxLength)
            {
                return false;
            }

            int classes = 0;
            foreach (var pattern in new[] { "[A-Z]", "[a-z]", "[0-9]", "[^a-zA-Z0-9]" })
            {
                if (Regex.IsMatch(password, pattern))
                {
                    classes++;
                }
            }
            return classes >= PasswordValidationMinRule;
        }

        private void UpdateDefaultPasswords()
        {
        }

        #endregion private_methods

        #region public_static

        /// <summary>
        /// Use this method to access the AccessControlService main
        /// administration user from internal services.
        /// </summary>
        public static string GetMainAdminUser()
        {
            return c_MainAdminUser;
        }

        /// <summary>
        /// Used internally to determine if the alternative admin
        /// access is available to internal services: another user than the main one holds the
        /// administrator role.
        /// </summary>
        public static bool HasAltAdminUser()
        {
            var administrator = ((int)IonRole.Administrator).ToString();
            return User.ListAll().Cast<User>().Any(u => u.Username != c_MainAdminUser && u.Roles.Cast<string>().Contains(administrator));
        }

        #endregion public_static

        #region IEventSubscribers Members

        /// <summary>
        /// The topic string must match the EventSubscriber attribute on the handler character for
        /// character, or the handler is never bound.
        /// </summary>
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            EventSubscriberAttribute[] subscribers = new EventSubscriberAttribute[]
            {
                new EventSubscriberAttribute("Replication/CointentSynchronized", OnContentSynchronized)
            };
            // An array's own GetEnumerator is non-generic; the cast to the generic list interface
            // yields the typed enumerator this signature needs.
            return ((IList<EventSubscriberAttribute>)subscribers).GetEnumerator();
        }

        /// <summary>
        /// Same topic text as the list above; keep the two in step when either is edited. The user
        /// store was replaced by a synchronization: it is read again.
        /// </summary>
        [EventSubscriber("Replication/CointentSynchronized")]
        public void OnContentSynchronized(object sender, string topicName, EventArgs e)
        {
            User.RefreshAll();
        }

        /// <summary>
        /// Generates a system password: 16 random characters that hold all four character classes.
        /// </summary>
        internal string GenerateSystemPassword()
        {
            const string upper = "ABCDEFGHJKLMNPQRSTUVWXYZ", lower = "abcdefghijkmnopqrstuvwxyz", digits = "23456789", other = "!#$%&*+-=?@";
            string all = upper + lower + digits + other;
            var bytes = new byte[16];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }
            var chars = new char[bytes.Length];
            for (int i = 0; i < bytes.Length; i++)
            {
                string set = i == 0 ? upper : i == 1 ? lower : i == 2 ? digits : i == 3 ? other : all;
                chars[i] = set[bytes[i] % set.Length];
            }
            return new string(chars);
        }
        #endregion
    } // AccessControlService
}
