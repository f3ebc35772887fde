using System;
using System.Linq;

namespace Ion.Clearance.Common
{
    /// <summary>
    ///     This class represents an Iron Pro field.
    /// </summary>
    public class GarsavikField
    {
        /// <summary>
        ///     Creates an instance of GarsavikField and initializes its properties.
        /// </summary>
        /// <param name="label">Field label.</param>
        /// <param name="value">Field value</param>
        public GarsavikField(string label, string value)
        {
            // Null becomes "UNSPECIFIED", while an empty string is kept as it is.
            Label = label ?? "UNSPECIFIED";
            Value = value ?? "UNSPECIFIED";
        }

        /// <summary>
        ///     Creates an instance of GarsavikField with unspecified values.
        /// </summary>
        public GarsavikField()
        {
            Label = "UNSPECIFIED";
            Value = "UNSPECIFIED";
        }

        /// <summary>
        ///     To string.
        /// </summary>
        public override string ToString()
        {
            return "Label=" + Label + "/Value=" + Value;
        }

        /// <summary>
        ///     Gets the field label name as read from the Iron Pro field settings.
        /// </summary>
        public string Label { get; private set; }

        /// <summary>
        ///     Gets the field value as read from the Iron Pro field settings.
        /// </summary>
        public string Value { get; private set; }

        /// <summary>
        /// Serializer
        /// </summary>
        public static string SerializeGarsavikFieldArrayToString(GarsavikField[] garsavikFieldsArr)
        {
            // Null and empty arrays both serialize to an empty string. For example, fields (A,1)
            // and (B,2) give "A:1;B:2". A ';' in a label or value, or a ':' in a label, would
            // break the round trip.
            return garsavikFieldsArr == null || garsavikFieldsArr.Length == 0 ? string.Empty : string.Join(";", garsavikFieldsArr.Select(
                field => field.Label + ":" + field.Value));
        }

        /// <summary>
        ///     Deserializer
        /// </summary>
        /// <param name="garsavikFieldsStr">Potential serialized string of GarsavikFieldsArray</param>
        public static GarsavikField[] DeserializeGarsavikFieldsArrayFromString(string garsavikFieldsStr)
        {
            // An empty input yields an empty array, so an empty array survives a round trip.
            if (garsavikFieldsStr == string.Empty)
            {
                return new GarsavikField[0];
            }

            return garsavikFieldsStr.Split(';').Select(
                    x =>
                    {
                        // Splits only at the first ':', so the value may contain colons. For
                        // example, "Time:12:30" gives label "Time" and value "12:30".
                        var fieldValues = x.Split(new[] { ':' }, 2);
                        var garsavikField = new GarsavikField()
                        {
                            Label = fieldValues.Length > 0 ? fieldValues[0] : string.Empty,
                            Value = fieldValues.Length > 1 ? fieldValues[1] : string.Empty,
                        };

                        // A value with no label is rejected. An empty value with a label, or a
                        // field that is entirely empty, is accepted.
                        if (garsavikField.Value != string.Empty && garsavikField.Label == string.Empty)
                        {
                            throw new InvalidOperationException("GarsavikField deserialization failed, following value " + garsavikField.Value + " have no label.");
                        }

                        return garsavikField;
                    }).ToArray();
        }
    }
}
