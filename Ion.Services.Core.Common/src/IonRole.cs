namespace Ion.Services.Core.Common
{
    using System;

    /// <summary>
    /// Define the set of legacy ION authorization roles
    /// used on the portal for the end user.
    /// </summary>
    [Flags]
    public enum IonRole
    {
        /// <summary>
        /// Simple back-office Operator as end user role
        /// </summary>
        User = 1,

        /// <summary>
        /// Power back-office Operator with additional properties
        /// information available via system status and some
        /// wider configuration rights as end user role
        /// </summary>
        Poweruser = 4,

        /// <summary>
        /// Super back-office Administrator as end user role
        /// </summary>
        Superuser = 8,

        /// <summary>
        /// Legacy ION portal Administrator as end user role
        /// </summary>
        Administrator = 16,

        /// <summary>
        /// System user role for both legacy ION pull mode
        /// endpoints authorization and push mode authentication
        /// to be identifiable by back-end.
        /// <br/><br/>
        /// Is the only required ION authorization role for:
        /// <list type="bullet">
        /// <item>
        /// Import recordings on ION endpoint on Roboportal
        /// </item>
        /// <item>
        /// Metadata endpoint on Roboportal
        /// </item>
        /// <item>
        /// Roboportal to IAAT Service recordings upload endpoint
        /// </item>
        /// <item>
        /// ION to Agent Service recordings upload endpoint
        /// </item>
        /// </list>
        /// </summary>
        System = 1000
    }
}
