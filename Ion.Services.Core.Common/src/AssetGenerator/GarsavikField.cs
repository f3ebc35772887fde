using System;
using System.Linq;

namespace Ion.Services.Core.Common.AssetGenerator
{
    /// <summary>
    /// A label/value pair whose nulls are stored as empty strings.
    /// </summary>
    public class GarsavikField
    {
        public string Label { get; private set; }
        public string Value { get; private set; }

        /// <summary>
        /// Nulls become empty strings, so Label and Value are never null after construction.
        /// </summary>
        public GarsavikField(string label, string value)
        {
            this.Label = label ?? string.Empty;
            this.Value = value ?? string.Empty;
        }

        public GarsavikField()
        {
            this.Label = string.Empty;
            this.Value = string.Empty;
        }

        public override string ToString()
        {
            return "Label=" + Label + "/Value=" + Value;
        }

        /// <summary>
        /// Serializes array of GARSAVIK fields to string
        /// </summary>
        /// <param name="garsavikFieldsArr">Array of GARSAVIK fields</param>
        /// <returns>Serialized array of GARSAVIK fields</returns>
        public static string SerializeGarsavikFieldArrayToString(GarsavikField[] garsavikFieldsArr)
        {
            // Null and empty arrays both give "". Null entries are skipped, so slot positions are
            // not kept: [null, A] serializes the same as [A].
            if (garsavikFieldsArr == null || garsavikFieldsArr.Length == 0)
            {
                return string.Empty;
            }

            // Neither ';' nor ':' is escaped. A ':' in a value survives, because reading splits
            // only at the first ':', but a ':' in a label or a ';' anywhere corrupts the result.
            return string.Join(";", garsavikFieldsArr.Where(field => field != null).Select(field => field.Label + ":" + field.Value));
        }

        /// <summary>
        /// Deserializes array of GARSAVIK fields from string
        /// </summary>
        /// <param name="garsavikFieldsStr">Array of GARSAVIK fields serialized to string</param>
        /// <returns>Array of GARSAVIK fields</returns>
        public static GarsavikField[] DeserializeGarsavikFieldsArrayFromString(string garsavikFieldsStr)
        {
            // An empty string yields an empty array, so serializing then deserializing an empty
            // array gives a length of 0. A null input throws
            // NullReferenceException.
            if (garsavikFieldsStr == string.Empty)
            {
                return new GarsavikField[0];
            }

            return garsavikFieldsStr.Split(';').Select(x =>
            {
                // The count of 2 keeps any later ':' inside the value, e.g. "Time:12:30" gives
                // Label "Time" and Value "12:30".
                string[] strs = x.Split(new[] { ':' }, 2);

                GarsavikField garsavikField = new GarsavikField
                {
                    Label = strs.Length > 0 ? strs[0] : string.Empty,
                    Value = strs.Length > 1 ? strs[1] : string.Empty
                };

                // A value with no label, such as ":x", is rejected. A label with no value, such as
                // "Case", is accepted with an empty value.
                if (garsavikField.Value != string.Empty && garsavikField.Label == string.Empty)
                {
                    throw new InvalidOperationException($"GarsavikField deserialization failed, following value {garsavikField.Value} have no label.");
                }

                return garsavikField;
            }).ToArray();
        }
    }
}
