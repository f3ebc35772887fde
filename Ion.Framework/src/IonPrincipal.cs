using System;
using System.Globalization;
using System.Security.Principal;

namespace Ion.Framework
{
    /// <summary>
    /// The authenticated user of a request with the role values the role store keeps for it (as
    /// text, "16"). A role is granted when the user's highest role value reaches it, so an
    /// administrator passes a check for an operator.
    /// </summary>
    public class IonPrincipal : IPrincipal
    {
        private readonly IIdentity m_Identity;
        private readonly string[] m_Roles;
        private readonly int m_Role;

        public IonPrincipal(IIdentity identity, string[] roles)
        {
            m_Identity = identity;
            m_Roles = roles ?? new string[0];
            foreach (string role in m_Roles)
            {
                int value;
                if (int.TryParse(role, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) && value > m_Role)
                {
                    m_Role = value;
                }
            }
        }

        public IIdentity Identity
        {
            get { return m_Identity; }
        }

        /// <summary>
        /// The highest role value of the user (0 without any).
        /// </summary>
        public int Role
        {
            get { return m_Role; }
        }

        /// <summary>
        /// Whether the user's role reaches the role value.
        /// </summary>
        public bool IsInRole(int role)
        {
            return m_Role >= role;
        }

        /// <summary>
        /// A role value as text is checked like IsInRole(int); any other name must be one of the
        /// user's roles.
        /// </summary>
        public bool IsInRole(string role)
        {
            int value;
            if (int.TryParse(role, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return IsInRole(value);
            }
            return Array.IndexOf(m_Roles, role) >= 0;
        }
    }
}
