using System.Net;

namespace Ion.Framework.Http.Exceptions
{
    /// <summary>
    /// Answers the request with 401 Unauthorized; a client also raises it when a server refuses
    /// its credentials.
    /// </summary>
    public class UnauthorizedException : HttpException
    {
        public UnauthorizedException()
            : base(HttpStatusCode.Unauthorized, "Unauthorized")
        {
        }
    }
}
