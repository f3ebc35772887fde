using Newtonsoft.Json;

namespace Ion.Lantedor.Client.Data
{
    /// <summary>
    /// User as read from the service; PrincipalId is the id that relations refer to, and only an
    /// Active user gets new relations.
    /// </summary>
    public class UserPrincipalModel
    {
        [JsonProperty("principalId")]
        public string PrincipalId { get; set; }

        [JsonProperty("username")]
        public string Username { get; set; }

        [JsonProperty("state")]
        public PrincipalState State { get; set; }

        [JsonProperty("concurrencyId")]
        public string ConcurrencyId { get; set; }
    }

    /// <summary>
    /// Full user update; send the concurrencyId last read so conflicting writes can be detected.
    /// </summary>
    public class UserUpdate
    {
        [JsonProperty("state")]
        public PrincipalState State { get; set; }

        [JsonProperty("concurrencyId")]
        public string ConcurrencyId { get; set; }
    }
}
