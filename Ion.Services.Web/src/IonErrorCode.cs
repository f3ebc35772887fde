namespace Ion.Services.Web
{
    /// <summary>
    /// Codes (HResult of the IonException) of the web services' refusals, as the HTTP status they
    /// stand for; HttpServiceModule writes them in the answer's err element.
    /// </summary>
    internal static class IonErrorCode
    {
        public const int webserver_invalid_querystring = 400;
        public const int webserver_service_not_found = 404;
        public const int webserver_http_verb_not_supported = 405;
    }
}
