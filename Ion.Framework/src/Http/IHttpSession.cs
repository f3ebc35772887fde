namespace Ion.Framework.Http
{
    /// <summary>
    /// The session the web server keeps for a client between its requests.
    /// </summary>
    public interface IHttpSession
    {
        string Id { get; }

        /// <summary>
        /// Minutes the session lives without a request; 0 ends it.
        /// </summary>
        int LifeTime { get; set; }

        /// <summary>
        /// Ends the session; the client's next request starts a new one.
        /// </summary>
        void Clear();
    }
}
