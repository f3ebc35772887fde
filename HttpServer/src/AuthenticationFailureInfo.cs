/*
 * Plain mutable record pairing an integer attempt count with a long expiry value; both fields
 * start at zero.
 */
namespace HttpServer
{
    internal class AuthenticationFailureInfo
    {
        public int Attempts;
        public long Expired;
    }
}
