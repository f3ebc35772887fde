using System.Net;

namespace Ion.Framework.Http.Exceptions
{
    /// <summary>
    /// Answers the request with 403 Forbidden.
    /// </summary>
    public class ForbiddenException : HttpException
    {
        public ForbiddenException(string message)
            : base(HttpStatusCode.Forbidden, message)
        {
        }
    }
}
