using System;
using System.Linq;

namespace Ion.Services.Core.Common.AssetGenerator
{
    /// <summary>
    /// Definition of a GARSAVIK asset user metadata, which consist of contents recorded by user when he logs in
    /// This metadata is then embedded into exported asset
    /// </summary>
    public class GarsavikUserMetadata : IUserMetadata, ICloneable
    {
        /// <summary>
        /// Login information
        /// </summary>
        public GarsavikLogin Login { get; set; }

        /// <summary>
        /// Array of fields
        /// </summary>
        public GarsavikField[] Fields { get; set; }

        /// <summary>
        /// Number of fields
        /// </summary>
        public const int GARSAVIK_FIELD_SLOTS = 5;

        /// <summary>
        /// State of the field data effect specifier
        /// </summary>
        private const string UNSPECIFIED = "UNSPECIFIED";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="login">Description of who was logged in.</param>
        /// <param name="fields">Array of custom fields.</param>
        public GarsavikUserMetadata(GarsavikLogin login, GarsavikField[] fields)
        {
            // Null arguments are replaced with an empty login and five null slots, so ToDictionary
            // never dereferences a null Login or Fields array.
            this.Login = login ?? new GarsavikLogin();
            this.Fields = fields ?? new GarsavikField[GARSAVIK_FIELD_SLOTS];
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public GarsavikUserMetadata()
        {
            this.Login = new GarsavikLogin();
            // The slots start as null; ToDictionary and Clone both allow null entries.
            this.Fields = new GarsavikField[GARSAVIK_FIELD_SLOTS];
        }

        /// <summary>
        /// Converts object to Dictionary of name-value pairs.
        /// </summary>
        /// <returns>key-value pairs</returns>
        public System.Collections.Generic.Dictionary<String, String> ToDictionary()
        {
            // Indexes 0 through 4 are read directly, so a Fields array shorter than
            // GARSAVIK_FIELD_SLOTS throws IndexOutOfRangeException here; call Validate first. Extra
            // entries beyond index 4 are silently left out. The timestamp is converted to UTC and
            // written as "yyyy-MM-dd,HH:mm:ss", e.g. "2020-01-31,13:05:09", using the current
            // culture's calendar.
            System.Collections.Generic.Dictionary<String, String> dict = new System.Collections.Generic.Dictionary<String, String>
                 {
                     { "/user/login/num", "1" },
                     { "/user/login/0/timestamp", Login.Timestamp.ToUniversalTime().ToString("yyyy-MM-dd,HH:mm:ss") },
                     { "/user/login/0/officer/num", "1" },
                     { "/user/login/0/officer/0/first", Login.First },
                     { "/user/login/0/officer/0/middle", Login.Middle },
                     { "/user/login/0/officer/0/last", Login.Last },
                     { "/user/login/0/officer/0/id", Login.Id },
                     { "/user/login/0/field/0", Fields[0]?.Value ?? String.Empty },
                     { "/user/login/0/field/1", Fields[1]?.Value ?? String.Empty },
                     { "/user/login/0/field/2", Fields[2]?.Value ?? String.Empty },
                     { "/user/login/0/field/3", Fields[3]?.Value ?? String.Empty },
                     { "/user/login/0/field/4", Fields[4]?.Value ?? String.Empty },
                     { "/user/fieldDefinition/num", GARSAVIK_FIELD_SLOTS.ToString() },
                     { "/user/fieldDefinition/0/fieldName", Fields[0]?.Label ?? String.Empty },
                     { "/user/fieldDefinition/0/fieldState", UNSPECIFIED},
                     { "/user/fieldDefinition/0/fieldDefault", "" },
                     { "/user/fieldDefinition/1/fieldName", Fields[1]?.Label ?? String.Empty },
                     { "/user/fieldDefinition/1/fieldState", UNSPECIFIED },
                     { "/user/fieldDefinition/1/fieldDefault", "" },
                     { "/user/fieldDefinition/2/fieldName", Fields[2]?.Label ?? String.Empty },
                     { "/user/fieldDefinition/2/fieldState", UNSPECIFIED },
                     { "/user/fieldDefinition/2/fieldDefault", "" },
                     { "/user/fieldDefinition/3/fieldName", Fields[3]?.Label ?? String.Empty },
                     { "/user/fieldDefinition/3/fieldState", UNSPECIFIED },
                     { "/user/fieldDefinition/3/fieldDefault", "" },
                     { "/user/fieldDefinition/4/fieldName", Fields[4]?.Label ?? String.Empty },
                     { "/user/fieldDefinition/4/fieldState", UNSPECIFIED },
                     { "/user/fieldDefinition/4/fieldDefault", "" }
                 };
            return dict;
        }

        /// <summary>
        /// Validation of data
        /// </summary>
        public void Validate()
        {
            // Checks only the count; null entries within the five slots are still accepted. A null
            // Fields array, possible through the property setter, throws NullReferenceException
            // here.
            if (Fields.Length != GARSAVIK_FIELD_SLOTS)
            {
                throw new InvalidOperationException($"GarsavikUserMetadata must have exactly {GARSAVIK_FIELD_SLOTS} fields");
            }
        }

        /// <inheritdoc/>
        public object Clone()
        {
            // Null slots become empty GarsavikField instances in the copy, so a clone can differ from
            // its source in null handling while matching it in output.
            return new GarsavikUserMetadata(
                new GarsavikLogin(Login.First, Login.Middle, Login.Last, Login.Id, Login.Timestamp),
                Fields.Select(x => x == null ? new GarsavikField() : new GarsavikField(x.Label, x.Value)).ToArray());
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            // Null slots are dropped by the serializer, so the field list shown may hold fewer
            // than five entries.
            return $"Login=[{this.Login}]/Fields=[{GarsavikField.SerializeGarsavikFieldArrayToString(Fields)}]";
        }

    }
}
