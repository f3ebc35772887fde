// Stand-in for the embedded web-server library: a rule the server applies before its modules.
using Ion.Framework.Http;

namespace HttpServer.Rules
{
    /// <summary>
    /// A rule applied to every request before the modules see it.
    /// </summary>
    public interface IRule
    {
        /// <summary>
        /// Applies the rule; true when it answered the request, which then goes no further.
        /// </summary>
        bool Process(IHttpRequest request, IHttpResponse response);
    }
}
