namespace Ion.OpenPlatform.Solution
{
    #region OpenPlatformTypes

    /// <summary>
    /// Outcome of a call to the endpoint. It is carried in OpenPlatformException and maps one to
    /// one from IonApi statuses, except that Unknown catches any unmapped value.
    /// </summary>
    public enum CallStatus
    {
        /// <summary>
        /// The call status is unknown.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// The call has completed successfully.
        /// </summary>
        Completed = 1,
        /// <summary>
        /// The call can not reach endpoint.
        /// </summary>
        NotReachable = 2,
        /// <summary>
        /// The call credentials are inconsistent with the endpoint.
        /// </summary>
        AuthenticationFailed = 3,
        /// <summary>
        /// The call connection information is inconsistent with the endpoint.
        /// </summary>
        MissingConnectionInformation = 4,
        /// <summary>
        /// The call endpoint returned a invalid response.
        /// </summary>
        Invalid = 5,
        /// <summary>
        /// The call was cancelled before its completion.
        /// </summary>
        Cancelled = 6,
        /// <summary>
        /// The call endpoint returned an error response.
        /// </summary>
        Error = 7,
        /// <summary>
        /// The call is being supported by multiple responses.
        /// </summary>
        Multipart = 8,
        /// <summary>
        /// The call past the specified time to be completed.
        /// </summary>
        Timeout = 9,
        /// <summary>
        /// The call endpoint credentials have insufficient authorization rights.
        /// </summary>
        Unauthorized = 10,
    }

    #endregion OpenPlatformTypes
}
