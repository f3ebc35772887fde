// Stand-in for the embedded web-server library: the error of a request that cannot be parsed.
using System.Net;
using Ion.Framework.Http.Exceptions;

namespace HttpServer.Exceptions
{
    /// <summary>
    /// A request that does not follow HTTP/1.1; answered with 400 Bad Request.
    /// </summary>
    public class BadRequestException : HttpException
    {
        public BadRequestException(string message)
            : base(HttpStatusCode.BadRequest, message)
        {
        }
    }
}
