using System;

namespace Ion.Lantedor.Client.Data
{
    /// <summary>
    /// Represents new user to be created.
    /// </summary>
    public class User
    {
        /// <summary>
        /// Gets or sets the username of the user.
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the image or avatar that is associated with the user. This could either be the name of the avatar or a full uri. Currently only public full uri's are supported.
        /// </summary>
        public string Image { get; set; }

        /// <summary>
        /// Gets or sets the external id of the user. If populated, this must be unique inside the tenant. This id can later be used as a replacement for the user id in the URI. 
        /// </summary>
        public string ExternalId { get; set; }

        /// <summary>
        /// Gets or sets the first name of the user.
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the last name of the user.
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the mobile phone of the user.
        /// </summary>
        public string MobilePhone { get; set; }

        /// <summary>
        /// Gets or sets the work phone of the user.
        /// </summary>
        public string WorkPhone { get; set; }

        /// <summary>
        /// Gets or sets the principals the user is a member of.
        /// </summary>
        public MemberOfPrincipals[] MemberOfPrincipals { get; set; }

        /// <summary>
        /// Gets or sets the type for the user e.g. ActiveDirectory, Local, Federated.
        /// </summary>
        public UserType Type { get; set; }

        /// <summary>
        /// Gets or sets the state for the user e.g. Active, Deleted
        /// </summary>
        public PrincipalState State { get; set; }
    }

    /// <summary>
    /// Holds one identity provider principal id for each group listed in User.MemberOfPrincipals.
    /// It serializes to an object with a single PrincipalId field.
    /// </summary>
    public class MemberOfPrincipals
        {
        /// <summary>
        /// Provides the IDP principalID
        /// </summary>
        public string PrincipalId { get; set; }

    }
}
