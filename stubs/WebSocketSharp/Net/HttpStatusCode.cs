// Stand-in for the modified websocket-sharp library: the HTTP status codes a context answers with.
namespace WebSocketSharp.Net
{
    /// <summary>
    /// HTTP status codes (the values of RFC 7231).
    /// </summary>
    public enum HttpStatusCode
    {
        SwitchingProtocols = 101,
        OK = 200,
        BadRequest = 400,
        Unauthorized = 401,
        Forbidden = 403,
        NotFound = 404,
        MethodNotAllowed = 405,
        InternalServerError = 500,
        NotImplemented = 501,
        ServiceUnavailable = 503
    }
}
