namespace Ion.Framework.Http.Authentication
{
    /// <summary>
    /// Authenticates a request from its own content (for example a security header in the body)
    /// rather than from an Authorization header. Returns the login object (a principal) of the
    /// authenticated user, an exception describing why the request is refused, or null when the
    /// credentials are wrong.
    /// </summary>
    public delegate object CustomAuthenticationHandler(IHttpRequest request, ref string password, out object login);
}
