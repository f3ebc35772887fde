using System;
using System.Globalization;

namespace Ion.Services.Core.Common.AssetGenerator
{
    /// <summary>
    /// GARSAVIK login info.
    /// </summary>
    public class GarsavikLogin
    {
        /// <summary>
        /// Timestamp when login happened.
        /// </summary>
        public DateTime Timestamp { get; private set; }

        /// <summary>
        /// Given name of the user who logged in.
        /// </summary>
        public string First { get; private set; }

        /// <summary>
        /// Second name.
        /// </summary>
        public string Middle { get; private set; }

        /// <summary>
        /// User's last name.
        /// </summary>
        public string Last { get; private set; }

        /// <summary>
        /// Login ID.
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="first">First name.</param>
        /// <param name="middle">Second name.</param>
        /// <param name="last">Last name.</param>
        /// <param name="id">Unique ID of a user (in case there are multiple "John Smith"'s).</param>
        /// <param name="timestamp">Timestamp when login happened.</param>
        public GarsavikLogin(string first, string middle, string last, string id, DateTime timestamp)
        {
            // Nulls are stored as empty strings, so the names and Id are never null after
            // construction.
            this.First = first ?? string.Empty;
            this.Middle = middle ?? string.Empty;
            this.Last = last ?? string.Empty;
            this.Id = id ?? string.Empty;
            this.Timestamp = timestamp;
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public GarsavikLogin()
        {
            this.First = string.Empty;
            this.Middle = string.Empty;
            this.Last = string.Empty;
            this.Id = string.Empty;
            // The default timestamp is the Unix epoch, 1970-01-01 00:00:00 UTC, with Kind Utc.
            this.Timestamp = DateTimeOffset.FromUnixTimeSeconds(0).UtcDateTime;
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            // The timestamp is left out of this text.
            return "First=" + First + "/Middle=" + Middle + "/Last=" + Last + "/Id=" + Id;
        }

        /// <summary>
        /// Serializes GARSAVIK login data to string
        /// </summary>
        /// <param name="garsavikLogin">GARSAVIK login data</param>
        /// <returns>Serialized GARSAVIK login data</returns>
        public static string SerializeGarsavikLoginToString(GarsavikLogin garsavikLogin)
        {
            // A null login gives an empty string, but the deserializer cannot parse an empty
            // string back; it fails on the missing parts.
            if (garsavikLogin == null)
            {
                return string.Empty;
            }

            // The fields are joined with ';' and not escaped, so a name or Id containing ';'
            // shifts every later part when it is read back. "O" is the round-trip format and keeps
            // the DateTime Kind.
            return
                $"{garsavikLogin.First};{garsavikLogin.Middle};{garsavikLogin.Last};{garsavikLogin.Id};{garsavikLogin.Timestamp.ToString("O", CultureInfo.InvariantCulture)}";
        }

        /// <summary>
        /// Deserializes GARSAVIK login data from string
        /// </summary>
        /// <param name="garsavikLoginStr">GARSAVIK login data serialized to string</param>
        /// <returns>GARSAVIK login data</returns>
        public static GarsavikLogin DeserializeGarsavikFieldsArrayFromString(string garsavikLoginStr)
        {
            // This expects exactly five ';' parts in the serializer's order. Fewer parts throw
            // IndexOutOfRangeException, a null input throws NullReferenceException, and any parts
            // after the fifth are ignored.
            string[] strs = garsavikLoginStr.Split(';');
            // RoundtripKind restores the Kind written by "O", so a UTC timestamp stays Utc.
            return new GarsavikLogin(strs[0], strs[1], strs[2], strs[3], DateTime.Parse(strs[4], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind));
        }
    }
}
