/*
 * Carries one flag, set at construction, telling whether a cleared HTTP session had expired.
 */
namespace Ion.Framework.Http
{
    public class HttpSessionClearedArgs
    {
        private readonly bool _expired;

        public HttpSessionClearedArgs(bool expired)
        {
            _expired = expired;
        }

        public bool Expired => _expired;
    }
}
