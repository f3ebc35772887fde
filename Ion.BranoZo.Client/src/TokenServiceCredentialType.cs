namespace Ion.BranoZo.Client {
    /// <summary>
    /// Defines supported credential types the REST client can use when sending
    /// requests to the token service.
    /// </summary>
    public enum TokenServiceCredentialType {
        /// <summary>
        /// No authentication supplied.
        /// </summary>
        None = 0,
        /// <summary>
        /// Use a Bearer token.
        /// </summary>
        Bearer = 1,
        /// <summary>
        /// Use an API key.
        /// </summary>
        ApiKey = 2,
        /// <summary>
        /// Use certificate-based authentication.
        /// </summary>
        Certificate = 3,
        /// <summary>
        /// Use username/password credentials.
        /// </summary>
        Username = 4,
        // Members other parts name: an application or organization security key is the API key
        // the client-credentials flow sends; AccessKey is a name the gateway's -ct switch accepts.
        ApplicationKey = ApiKey,
        SecurityKey = ApiKey,
        AccessKey = 5
    }
}
