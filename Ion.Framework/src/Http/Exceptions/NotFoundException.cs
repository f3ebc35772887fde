using System.Net;

namespace Ion.Framework.Http.Exceptions
{
    /// <summary>
    /// Answers the request with 404 Not Found.
    /// </summary>
    public class NotFoundException : HttpException
    {
        public NotFoundException(string message)
            : base(HttpStatusCode.NotFound, message)
        {
        }
    }
}
