namespace Ion.Services.Web
{
    /// <summary>
    /// Error codes of the media service's answers: each is the key of its text in the string
    /// table (StringTable.Load) and the code the client receives.
    /// </summary>
    internal static class ErrorMap
    {
        public const string E_BLOCKED_BY_DATAPLAN = "E_BLOCKED_BY_DATAPLAN";
        public const string E_REQUEST_INVALID_QUERYSTRING = "E_REQUEST_INVALID_QUERYSTRING";
        public const string E_REQUEST_INVALID_UNKNOWNCOMPONENT = "E_REQUEST_INVALID_UNKNOWNCOMPONENT";
    }
}
