using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace Ion.Common
{
    /// <summary>
    /// Tokens that let the agent's own services call its web interface without a user login
    /// (header X-Internal-Session-Token): a token is valid from Generate until its expiry or its
    /// Release.
    /// </summary>
    public class InternalSessionToken : IInternalSessionToken
    {
        private static readonly InternalSessionToken s_Instance = new InternalSessionToken();
        private readonly Dictionary<string, DateTime> m_Tokens = new Dictionary<string, DateTime>();
        private readonly object m_Lock = new object();

        private InternalSessionToken()
        {
        }

        /// <summary>
        /// The agent's single token manager.
        /// </summary>
        public static InternalSessionToken GetInstance()
        {
            return s_Instance;
        }

        /// <summary>
        /// Makes a random token valid until the given UTC time.
        /// </summary>
        public string Generate(DateTime expirationUtc)
        {
            byte[] bytes = new byte[32];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            string token = Convert.ToBase64String(bytes);
            lock (m_Lock)
            {
                m_Tokens[token] = expirationUtc;
            }
            return token;
        }

        /// <summary>
        /// Whether the token was generated, is not released and has not expired.
        /// </summary>
        public bool Validate(string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                return false;
            }
            lock (m_Lock)
            {
                DateTime expirationUtc;
                if (!m_Tokens.TryGetValue(token, out expirationUtc))
                {
                    return false;
                }
                if (expirationUtc < DateTime.UtcNow)
                {
                    m_Tokens.Remove(token);
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Ends the token's validity.
        /// </summary>
        public void Release(string token)
        {
            if (token == null)
            {
                return;
            }
            lock (m_Lock)
            {
                m_Tokens.Remove(token);
            }
        }
    }
}
