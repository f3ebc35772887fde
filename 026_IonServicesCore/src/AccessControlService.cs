namespace Ion.Services.Core
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Transactions;

    using Ion.Framework;
    using Ion.Framework.AccessControl;
    using Ion.Framework.Service;
    using Ion.Services.Core.Data;

    /// <summary>
    /// Category GUID, identifier and the Mandatory mark are read as metadata; changing them changes
    /// how the service is registered, not its behaviour here.
    /// </summary>
    [ServiceVersion("1.0")]
    [ServiceConfiguration("Ion.Services.Core.Data.AccessControlServiceConfiguration, Ion.Services.Core")]
    [ServiceCategory("C25D585D-0073-4CA5-9D84-0FD076C74253")]
    [Mandatory]
    [EventPublisher("AccessControl/UserRemoved")]
    [HealthCheck("AccessControlService", "Access Control Service", "internalservice", "Internal Services", HealthCheckState.Unknown)]
    [System.ComponentModel.DisplayName("Access Control Service")]
    [System.ComponentModel.Description("Access Control Service")]
    [ServiceIdentifier("AccessControlService")]
    public sealed class AccessControlService : BaseService, IAccessControlService, IEventSubscribers
    {
        #region private_fields
        #endregion private_fields

        #region internal_fields
        #endregion internal_fields

        #region public_constructor
        public AccessControlService()
        {
        }
        #endregion public_constructor

        #region public_methods

        /// <summary>
        /// Always reports success whatever the flags, so callers never see a database setup failure
        /// from this service.
        /// </summary>
        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
        {
            return true;
        }

        public override bool Initialize()
        {
            return true;
        }

        /// <summary>
        /// Returns null rather than a list, so callers must handle null instead of an empty result.
        /// </summary>
        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            return null;
        }

        private void PrevalidateProperties(List<PropertyDescription> properties)
        {
        }

        public override void Shutdown()
        {
        }

        public override bool Validate()
        {
            return true;
        }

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
                return null;
            }
            set
            {
                // The setter performs the same caller check and then stores nothing.
                CrossDomain.VerifyFromService(CrossDomainController.LoadedServiceTypes);
            }
        }

        private string AuthenticationMethodPossibleValues
        {
            get
            {
                return null;
            }
        }

        private string SystemPassphraseInternal
        {
            get 
            {
                return null;
            }
            set 
            {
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
                // Always true, so any code that waits for security setup proceeds at once.
                return true;
            }
            set
            {
            }
        }

        [Property(IsCodeDefined = true, ComponentAttributeName = "#.passwordvalidationrule",
             ReadAccess = 4, ReadOnly = true, HttpServiceName = "security", ServiceName = "AccessControlService")]
        public string PasswordValidationRule
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The attribute bounds the value to 4 through 32, yet the getter returns 0, outside that
        /// range.
        /// </summary>
        [Property(IsCodeDefined = true, ComponentAttributeName = "#.passwordvalidationminlength",
            MinValue = 4, MaxValue = 32,
            ReadAccess = 4, HttpServiceName = "security", ServiceName = "AccessControlService")]
        public int PasswordValidationMinLength
        {
            get
            {
                return 0;
            }
            set {}
        }

        /// <summary>
        /// Same 4 to 32 bounds as the minimum length; nothing shown keeps the minimum at or below
        /// the maximum.
        /// </summary>
        [Property(IsCodeDefined = true, ComponentAttributeName = "#.passwordvalidationmaxlength", 
            MinValue = 4, MaxValue = 32,
            ReadAccess = 4, HttpServiceName = "security", ServiceName = "AccessControlService")]
        public int PasswordValidationMaxLength
        {
            get
            {
                return 0;
            }
            set { }
        }

        /// <summary>
        /// Only this class can set it, and nothing shown sets it, so it reads as the default 0.
        /// </summary>
        public int PasswordValidationMinRule
        {
            get;
            private set;
        }

        public int PasswordValidationMaxRule
        {
            get
            {
                return 0;
            }
        }

        [Property(IsCodeDefined = true, ComponentAttributeName = "#.passwordvalidationrulehint", 
             ReadAccess = 4, ReadOnly = true, HttpServiceName = "security", ServiceName = "AccessControlService")]
        public string PasswordValidationRuleHint
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Static, so it can be read without an instance; it always returns true, independent of
        /// the instance property above.
        /// </summary>
        public static bool IsSecurityInitialized 
        {
            get 
            {
                return true;
            }
        }

        #endregion public_properties

        #region public_implementation_IAccessControlService_interface

        public IList GetUsers()
        {
            return null;
        }

        public IList GetRoles()
        {
            return null;
        }

        public bool AddUsers(List<IAccessControlUser> usersToAdd)
        {
            return true;
        }

        public bool RemoveUser(List<String> usernames)
        {
            return true;
        }

        public bool ChangePassword(List<IAccessControlPasswordChangeInfo> UpdateInfo)
        {
            return true;
        }

        public bool ResetPassword(List<string> usernames)
        {
            return true;
        }
        
        public bool ChangeRoles(String username, String[] roles)
        {
            return true;
        }

        public string[] GetUserRoles(string username)
        {
            return null;
        }

        /// <summary>
        /// Both out parameters must be assigned before returning; they come back null even though
        /// the method reports true.
        /// </summary>
        public bool GetUserByName(string username, out String password, out String[] roles)
        {
            password = null;
            roles = null;
            return true;
        }

        public bool ChangeSystemPassphrase(String newPassphrase, String oldPassphrase)
        {
            return true;
        }

        /// <summary>
        /// Reports true for every name, including null or empty, so it cannot be used to reject
        /// unknown users.
        /// </summary>
        public bool Exist(String username)
        {
            return true;
        }

        /// <summary>
        /// Returns null, so callers comparing hashes must treat null as a possible value.
        /// </summary>
        public byte[] GetAccessControlHash()
        {
            return null;
        }

        #endregion public_implementation_IAccessControlService_interface

        #region internal_fields
        #endregion internal_fields

        #region other_public_methods

        public void UpdateAccessControl(List<IAccessControlUser> UpdateUserInformation)
        {
        }

        #endregion other_public_methods

        #region private_methods

        private bool InternalAddUsers(List<IAccessControlUser> usersToAdd, bool ignoreSecurityRules)
        {
            return true;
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
            return null;
        }

        /// <summary>
        /// Used internally to determine if the alternative admin
        /// access is available to internal services.
        /// </summary>
        public static bool HasAltAdminUser()
        {
            return true;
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
                new EventSubscriberAttribute("Replication/CointentSynchronized", typeof(EventHandler))
            };
            // An array's own GetEnumerator is non-generic; the cast to the generic list interface
            // yields the typed enumerator this signature needs.
            return ((IList<EventSubscriberAttribute>)subscribers).GetEnumerator();
        }

        /// <summary>
        /// Same topic text as the list above; keep the two in step when either is edited.
        /// </summary>
        [EventSubscriber("Replication/CointentSynchronized")]
        public void OnContentSynchronized(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Generates a system password.
        /// </summary>
        internal string GenerateSystemPassword()
        {
            return null;
        }
        #endregion
    } // AccessControlService
}
