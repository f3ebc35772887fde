/*
 * Predicate over an IHttpRequest that decides whether authentication is required.
 */
namespace Ion.Framework.Http.Authentication
{
    public delegate bool AuthRequiredDelegate(IHttpRequest request);
}
