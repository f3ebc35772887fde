using System.Net;

namespace Ion.Framework.Http.Exceptions
{
    /// <summary>
    /// Answers the request with 500 Internal Server Error.
    /// </summary>
    public class InternalServerException : HttpException
    {
        public InternalServerException(string message)
            : base(HttpStatusCode.InternalServerError, message)
        {
        }
    }
}
