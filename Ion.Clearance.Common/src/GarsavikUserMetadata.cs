using System;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Clearance.Common
{
    /// <summary>
    ///     Iron Pro UserMetadata
    /// </summary>
    public class GarsavikUserMetadata : IUserMetadata
    {
        /// <summary>
        ///     The number of field slots an Iron Pro userdata object must have.
        /// </summary>
        public const int GARSAVIK_FIELD_SLOTS = 5;

        /// <summary>
        ///     The same count under the name the body-camera services use.
        /// </summary>
        public const int GARSAVIK_FIELD_COUNT = GARSAVIK_FIELD_SLOTS;


        /// <summary>
        ///     Creates an instance of UserMetadata and initializes its fields.
        /// </summary>
        /// <param name="login">Initializer for user login.</param>
        /// <param name="fields">The garsaVik user metadata fields. Must contain exactly GARSAVIK_FIELD_SLOTS fields.</param>
        public GarsavikUserMetadata(GarsavikLogin login, GarsavikField[] fields)
        {
            // A null login falls back to one whose every name part and id reads "UNSPECIFIED" and
            // whose timestamp is the Unix epoch, so later reads of Login never see null.
            Login = login ?? new GarsavikLogin();
            // A null array becomes an empty one rather than five default fields, so Validate
            // rejects it until exactly GARSAVIK_FIELD_SLOTS fields are assigned.
            Fields = fields ?? new GarsavikField[0];
        }

        /// <summary>
        ///     Creates an instance of UserMetadata and initializes its fields: no one logged in,
        ///     GARSAVIK_FIELD_SLOTS unspecified fields.
        /// </summary>
        public GarsavikUserMetadata()
        {
            Login = new GarsavikLogin();
            Fields = Enumerable.Range(0, GARSAVIK_FIELD_SLOTS).Select(slot => new GarsavikField()).ToArray();
        }

        /// <summary>
        ///     Gets or sets the current Iron Pro login. 
        /// </summary>
        public GarsavikLogin Login { get; set; }

        /// <summary>
        ///     Gets or sets the current Iron Pro field values saved with the segment. 
        /// </summary>
        public GarsavikField[] Fields { get; set; }

        /// <summary>
        ///     Returns the metadata to be added to a metadata file upon request.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            // Reads Fields[0] to Fields[4] directly, so fewer than five fields throws
            // IndexOutOfRangeException and any fields past the fifth are left out. Call Validate
            // first. The "num" counts are fixed at one login, one officer and five field
            // definitions, and every definition has state "UNSPECIFIED" and an empty default.
            var metadataKeyValues = new Dictionary<string, string>
            {
                { "/user/login/num", "1" },
                { "/user/login/0/timestamp", Login.Timestamp.ToUniversalTime().ToString("yyyy-MM-dd,HH:mm:ss") },
                { "/user/login/0/officer/num", "1" },
                { "/user/login/0/officer/0/first", Login.First },
                { "/user/login/0/officer/0/middle", Login.Middle },
                { "/user/login/0/officer/0/last", Login.Last },
                { "/user/login/0/officer/0/id", Login.Id },
                { "/user/login/0/field/0", Fields[0].Value },
                { "/user/login/0/field/1", Fields[1].Value },
                { "/user/login/0/field/2", Fields[2].Value },
                { "/user/login/0/field/3", Fields[3].Value },
                { "/user/login/0/field/4", Fields[4].Value },
                { "/user/fieldDefinition/num", "5" },
                { "/user/fieldDefinition/0/fieldName", Fields[0].Label },
                { "/user/fieldDefinition/0/fieldState", "UNSPECIFIED" },
                { "/user/fieldDefinition/0/fieldDefault", "" },
                { "/user/fieldDefinition/1/fieldName", Fields[1].Label },
                { "/user/fieldDefinition/1/fieldState", "UNSPECIFIED" },
                { "/user/fieldDefinition/1/fieldDefault", "" },
                { "/user/fieldDefinition/2/fieldName", Fields[2].Label },
                { "/user/fieldDefinition/2/fieldState", "UNSPECIFIED" },
                { "/user/fieldDefinition/2/fieldDefault", "" },
                { "/user/fieldDefinition/3/fieldName", Fields[3].Label },
                { "/user/fieldDefinition/3/fieldState", "UNSPECIFIED" },
                { "/user/fieldDefinition/3/fieldDefault", "" },
                { "/user/fieldDefinition/4/fieldName", Fields[4].Label },
                { "/user/fieldDefinition/4/fieldState", "UNSPECIFIED" },
                { "/user/fieldDefinition/4/fieldDefault", "" }
            };
            // The timestamp is converted to UTC and written with a comma between date and time,
            // for example "2020-01-31,14:05:09". A Local or Unspecified Kind is treated as local
            // time during the conversion.
            return metadataKeyValues;
        }

        /// <summary>
        ///     Validates that the IRO user matadata is implemented correctly.
        /// </summary>
        public void Validate()
        {
            // Only the count is checked. Labels and values never need checking here because
            // GarsavikField replaces null with "UNSPECIFIED".
            if (Fields.Length != GARSAVIK_FIELD_SLOTS)
            {
                throw new InvalidOperationException($"{nameof(GarsavikUserMetadata)} must have exactly {GARSAVIK_FIELD_SLOTS} fields");
            }
        }

        /// <summary>
        ///     Creates a deep copy of this objec instance.
        /// </summary>
        public object Clone()
        {
            // Builds new login and field objects from the current values, so changing either copy
            // leaves the other unchanged.
            return new GarsavikUserMetadata(
                new GarsavikLogin(
                    Login.First,
                    Login.Middle,
                    Login.Last,
                    Login.Id,
                    Login.Timestamp),
                Fields.Select(x => new GarsavikField(x.Label, x.Value)).ToArray());
        }

        /// <summary>
        ///     To string.
        /// </summary>
        public override string ToString()
        {
            return $"Login=[{Login}]/Fields=[{GarsavikField.SerializeGarsavikFieldArrayToString(Fields)}]";
        }
    }
}
