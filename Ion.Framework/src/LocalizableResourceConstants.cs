namespace Ion.Framework
{
    /// <summary>
    /// Error codes thrown in IonException: each is the key of its text in the string table and the
    /// code the client receives.
    /// </summary>
    public static class LocalizableResourceConstants
    {
        public const string E_COMMUNICATION_ERROR = "E_COMMUNICATION_ERROR";
        public const string E_INVALID_ARGUMENT = "E_INVALID_ARGUMENT";
        public const string E_REQUEST_INVALID_QUERYSTRING = "E_REQUEST_INVALID_QUERYSTRING";
        public const string E_REQUEST_RESERVED_HARDWARE = "E_REQUEST_RESERVED_HARDWARE";
    }
}
