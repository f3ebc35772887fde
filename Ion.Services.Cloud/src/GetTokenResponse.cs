/*
 * Holds the token endpoint's JSON reply; GetAccessToken deserializes it and takes the bearer
 * token, refresh token, API host and port from it.
 */
namespace Ion.Services.Cloud
{
    public class GetTokenResponse
    {
        public string Access_token { get; set; }
        /// <summary>
        /// Lifetime in seconds; GetAccessToken adds it to DateTime.UtcNow to set the expiry.
        /// </summary>
        public int Expires_in { get; set; }
        public HttpBaseUrl HttpsBaseUrl { get; set; }
        public string Refresh_token { get; set; }
        public string Scope { get; set; }
        public string Token_type { get; set; }
    }

    public class HttpBaseUrl
    {
        public string Hostname { get; set; }
        public int Port { get; set; }
    }
}
