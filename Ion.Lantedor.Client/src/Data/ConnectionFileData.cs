namespace Ion.Lantedor.Client.Data
{
    /// <summary>
    /// This is the Connect File data required to connect to a Lantedor Clearance instance
    /// </summary>
    public class ConnectionFileData
    {
        /// <summary>
        /// Only DocumentStoreBaseAddresses, CertificateThumbprints, ServicePrincipalId,
        /// ServicePrincipalKey and TenantId are read by BWCRoleClient. Property names must match
        /// the JSON keys for Newtonsoft to fill them.
        /// </summary>
        public string[] DocumentStoreBaseAddresses { get; set; }
        public string[] SecurityTokenServiceBaseAddresses { get; set; }
        public string[] KeyStoreBaseAddresses { get; set; }
        public string[] DeviceServiceBaseAddresses { get; set; }
        public string[] UserServiceBaseAddresses { get; set; }
        public string[] DeviceUserRelationsServiceBaseAddresses { get; set; }
        /// <summary>
        /// Used as the list of trusted thumbprints by TrustAllCertificatePolicy off Windows. It may
        /// be null, and then no failing certificate is accepted.
        /// </summary>
        public string[] CertificateThumbprints { get; set; }
        public string[] CertificatePublicKeys { get; set; }
        public bool DisableEncryption { get; set; }
        public string ServicePrincipalId { get; set; }
        /// <summary>
        /// All RSA components must be present, because BWCRoleClient decodes each one without a
        /// null check.
        /// </summary>
        public ServicePrincipalKey ServicePrincipalKey { get; set; }
        /// <summary>
        /// Joined with ServicePrincipalId as "id@tenant" and put into every request path.
        /// </summary>
        public string TenantId { get; set; }
        public bool DisableCategoryTagging { get; set; }
    }

    /// <summary>
    /// Represents an RSA key.
    /// </summary>
    public class ServicePrincipalKey
    {
        /// <summary>
        /// Gets or sets the defined algorithm used to generate the keys.
        /// </summary>
        public string kty { get; set; }

        /// <summary>
        /// Gets or sets the modulus. Used in the RSA public key.
        /// </summary>
        public string n { get; set; }

        /// <summary>
        /// Gets or sets the exponent. Used in the RSA public key.
        /// </summary>
        public string e { get; set; }

        /// <summary>
        /// Gets or sets the D. Used in the RSA private key.
        /// </summary>
        public string d { get; set; }

        /// <summary>
        /// Gets or sets the P. Used in the RSA private key.
        /// </summary>
        public string p { get; set; }

        /// <summary>
        /// Gets or sets the Q. Used in the RSA private key.
        /// </summary>
        public string q { get; set; }

        /// <summary>
        /// Gets or sets the DP. Used in the RSA private key.
        /// </summary>
        public string dp { get; set; }

        /// <summary>
        /// Gets or sets the DQ. Used in the RSA private key.
        /// </summary>
        public string dq { get; set; }

        /// <summary>
        /// Gets or sets the QI. Used in the RSA private key.
        /// </summary>
        public string qi { get; set; }
    }
}
