using System;
using System.Globalization;

namespace Ion.Clearance.Common
{
    /// <summary>
    ///     This class represents an Iron Pro Login information.
    /// </summary>
    public class GarsavikLogin
    {
        /// <summary>
        ///     Creates an instance of GarsavikLogin and initializes its properties.
        /// </summary>
        /// <param name="first">First name.</param>
        /// <param name="middle">Middle name.</param>
        /// <param name="last">Last name.</param>
        /// <param name="id">Login Id.</param>
        /// <param name="timestamp">Timestamp (UTC)</param>
        public GarsavikLogin(string first, string middle, string last, string id, DateTime timestamp)
        {
            // A null name part or id is stored as "UNSPECIFIED", so serializers and ToDictionary
            // never see a null string.
            First = first ?? "UNSPECIFIED";
            Middle = middle ?? "UNSPECIFIED";
            Last = last ?? "UNSPECIFIED";
            Id = id ?? "UNSPECIFIED";
            Timestamp = timestamp;
        }

        /// <summary>
        ///     Creates an instance of GarsavikLogin with unspecified values.
        /// </summary>
        public GarsavikLogin()
        {
            First = "UNSPECIFIED";
            Middle = "UNSPECIFIED";
            Last = "UNSPECIFIED";
            Id = "UNSPECIFIED";
            // The default timestamp is the Unix epoch, 1970-01-01 00:00:00 with UTC Kind.
            Timestamp = DateTimeOffset.FromUnixTimeSeconds(0).UtcDateTime;
        }

        /// <summary>
        ///     Gets the login timestamp.
        /// </summary>
        public DateTime Timestamp { get; private set; }

        /// <summary>
        ///     Gets the first name as read from the Iron Pro login.
        /// </summary>
        public string First { get; private set; }

        /// <summary>
        ///     Gets the middle name as read from the Iron Pro login.
        /// </summary>
        public string Middle { get; private set; }

        /// <summary>
        ///     Gets the last name as read from the Iron Pro login.
        /// </summary>
        public string Last { get; private set; }

        /// <summary>
        ///     Gets the login Id as read from the Iron Pro login.
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// The timestamp is left out, so two logins that differ only by time print the same.
        /// </summary>
        public override string ToString()
        {
            return $"First={First}/Middle={Middle}/Last={Last}/Id={Id}";
        }

        /// <summary>
        /// Writes First;Middle;Last;Id;Timestamp. A ';' inside any part adds an extra separator and
        /// moves every later part on read. The timestamp uses the invariant culture's general
        /// format, for example "01/31/2020 14:05:09", which drops milliseconds and the Kind.
        /// </summary>
        public static string SerializeGarsavikLoginToString(GarsavikLogin garsavikLogin)
        {
            if (garsavikLogin == null)
            {
                // Returns an empty string for null. Reading that string back fails, because
                // splitting it gives a single element and index 1 is out of range.
                return string.Empty;
            }
            return string.Format(CultureInfo.InvariantCulture, "{0};{1};{2};{3};{4}", garsavikLogin.First, garsavikLogin.Middle, garsavikLogin.Last, garsavikLogin.Id, garsavikLogin.Timestamp);
        }

        /// <summary>
        /// Needs at least five ';'-separated parts and ignores any after the fifth. The parsed
        /// timestamp is read as UTC and has Kind Utc.
        /// </summary>
        public static GarsavikLogin DeserializeGarsavikFieldsArrayFromString(string garsavikLoginStr)
        {
            var garsavikLoginFields = garsavikLoginStr.Split(';');
            var firstName = garsavikLoginFields[0];
            var middleName = garsavikLoginFields[1];
            var lastName = garsavikLoginFields[2];
            var loginID = garsavikLoginFields[3];
            var loginTimestampStr = garsavikLoginFields[4];
            var loginTimestamp = DateTime.Parse(loginTimestampStr,CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);

            return new GarsavikLogin(firstName, middleName, lastName, loginID, loginTimestamp);
        }
    }
}
