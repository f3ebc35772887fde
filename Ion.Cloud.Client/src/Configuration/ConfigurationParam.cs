/*
 * Represents one device setting as text. DataType names the kind of value, Value holds it as a
 * string, and optional metadata such as limits, allowed choices and a validation pattern sits
 * beside them. The typed constructors turn a .NET value into that pair. The As methods go the
 * other way: each first checks DataType and throws FormatException on a mismatch. The grouping
 * classes of every category hold these objects as their leaves.
 */
using System.Collections.Generic;
using System.Net;
using System.Text.Json.Serialization;


namespace Ion.Cloud.Client.Configuration
{
    public class ConfigurationParam
    {
        /// <summary>
        /// Under System.Text.Json, every property of this class is skipped when null. An object
        /// made by a typed constructor therefore writes only DataType and Value, plus Regex or
        /// PossibleValues when that constructor sets them. The flags and limits are nullable types,
        /// so they too drop out until they are given a value.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string DataType { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string Value { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string DisplayName { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string Description { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string MeasuringUnit { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string Regex { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public bool? Readonly { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public int?  MinValue { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public int?  MaxValue { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public int?  MinSize { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public int?  MaxSize { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public IEnumerable<ConfigurationParamPossibleValue> PossibleValues { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public bool? Password { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public bool? RebootRequired { get; set; }

        #region Helpers specific datatypes
        /// <summary>
        /// Convert.ToBoolean ignores case and surrounding spaces, so "true" and "True" both give
        /// true. A null Value gives false, and any other text throws FormatException.
        /// </summary>
        public bool AsBool()
        {
            // string.Compare is case-sensitive and ranks null below any string. A null or
            // differently cased DataType fails this check, as it does in every As method.
            if (string.Compare(DataType, ConfigurationParamDataTypes.Bool) != 0)
            {
                throw new System.FormatException();
            }
            return System.Convert.ToBoolean(Value);
        }
        /// <summary>
        /// Also accepts enum parameters, because the int enum constructor stores the chosen number
        /// as text. Convert.ToInt32 parses with the current culture, gives 0 for a null Value and
        /// throws OverflowException above int.MaxValue.
        /// </summary>
        public int AsInteger()
        {
            if (string.Compare(DataType, ConfigurationParamDataTypes.Integer) != 0
                && string.Compare(DataType, ConfigurationParamDataTypes.Enum) != 0)
            {
                throw new System.FormatException();
            }

            return System.Convert.ToInt32(Value);
        }
        /// <summary>
        /// Parsing with the invariant culture matches the double constructor, so "1.5" reads back
        /// as 1.5 even under a culture that uses a comma. A null Value gives 0.
        /// </summary>
        public double AsDouble()
        {
            if (string.Compare(DataType, ConfigurationParamDataTypes.Decimal) != 0)
            {
                throw new System.FormatException();
            }
            return System.Convert.ToDouble(Value, System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Also accepts enum parameters and returns their stored text unchanged, so a null Value
        /// comes back as null.
        /// </summary>
        public string AsString()
        {
            if (string.Compare(DataType, ConfigurationParamDataTypes.String) != 0
                && string.Compare(DataType, ConfigurationParamDataTypes.Enum) != 0)
            {
                throw new System.FormatException();
            }
            return Value;
        }
        /// <summary>
        /// Convert.ToDateTime parses with the invariant culture. A null Value gives
        /// DateTime.MinValue.
        /// </summary>
        public System.DateTime AsDateTime()
        {
            if (string.Compare(DataType, ConfigurationParamDataTypes.DateTime) != 0)
            {
                throw new System.FormatException();
            }
            return System.Convert.ToDateTime(Value, System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// IPAddress.Parse does not consult the Regex property. It throws ArgumentNullException for
        /// a null Value and FormatException for text it cannot read as an address. AsSubnetMask
        /// below parses the same way for subnet-typed parameters.
        /// </summary>
        public System.Net.IPAddress AsIPAddress()
        {
            if (string.Compare(DataType, ConfigurationParamDataTypes.Ipv4Address) != 0)
            {
                throw new System.FormatException();
            }
            return System.Net.IPAddress.Parse(Value);
        }
        public System.Net.IPAddress AsSubnetMask()
        {
            if (string.Compare(DataType, ConfigurationParamDataTypes.Ipv4Subnet) != 0)
            {
                throw new System.FormatException();
            }
            return System.Net.IPAddress.Parse(Value);
        }
        #endregion

        /// <summary>
        /// Starts true, so metadata counts as serializable until SetIncludeMetadata(false) is
        /// called. Being a private field, it is not itself a JSON property.
        /// </summary>
        private bool m_includeMetadata = true;
        public ConfigurationParam() {}
        /// <summary>
        /// bool.ToString gives "True" or "False"; lowering it stores "true" or "false", which
        /// AsBool reads back.
        /// </summary>
        public ConfigurationParam(bool value)
        {
            DataType = ConfigurationParamDataTypes.Bool;
            Value = value.ToString().ToLower();
        }
        public ConfigurationParam(string value)
        {
            DataType = ConfigurationParamDataTypes.String;
            Value = value;
        }
        public ConfigurationParam(int value)
        {
            DataType = ConfigurationParamDataTypes.Integer;
            Value = value.ToString();
        }

        /// <summary>
        /// Both enum constructors keep the given possibleValues sequence itself, not a copy. The
        /// string form stores the choice's text, while the int form stores its number, so 2 becomes
        /// "2".
        /// </summary>
        public ConfigurationParam(string value, IEnumerable<ConfigurationParamPossibleValue> possibleValues)
        {
            DataType = ConfigurationParamDataTypes.Enum;
            Value = value;
            PossibleValues = possibleValues;
        }

        public ConfigurationParam(int value, IEnumerable<ConfigurationParamPossibleValue> possibleValues)
        {
            DataType = ConfigurationParamDataTypes.Enum;
            Value = value.ToString();
            PossibleValues = possibleValues;
        }
        public ConfigurationParam(double value)
        {
            DataType = ConfigurationParamDataTypes.Decimal;
            // Uses the invariant culture, so 1.5 is always written as "1.5".
            Value = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Only Local values are converted. Utc and Unspecified values are formatted as they are,
        /// so an Unspecified 10:00 is written as "...T10:00:00.000Z". The fff specifier keeps
        /// milliseconds and drops finer ticks.
        /// </summary>
        public ConfigurationParam(System.DateTime value)
        {
            DataType = ConfigurationParamDataTypes.DateTime;
            // Builds text such as "2020-01-02T03:04:05.006Z" from the value's clock fields,
            // converting a local time to UTC first.
            Value = (value.Kind == System.DateTimeKind.Local ? value.ToUniversalTime() : value)
                .ToString("yyyy-MM-ddTHH:mm:ss.fffZ", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// For any dataType other than the two IPv4 ones, the constructor throws FormatException
        /// after DataType and Value are set, so no object is returned. A null address fails at
        /// value.ToString before the type is examined.
        /// </summary>
        public ConfigurationParam(IPAddress value, string dataType = ConfigurationParamDataTypes.Ipv4Address)
        {
            DataType = dataType;
            Value = value.ToString();
            switch(dataType)
            {
            case ConfigurationParamDataTypes.Ipv4Address:
                Regex = @"^(0\.0\.0\.0|(22[0-3]|2[0-1][0-9]|1[0-9][0-9]|0?[1-9][0-9]|0?0?[1-9])(\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)){3})$";
                break;
            case ConfigurationParamDataTypes.Ipv4Subnet:
                Regex = @"^(((255\.){3}(255|254|252|248|240|224|192|128|0+))|((255\.){2}(255|254|252|248|240|224|192|128|0+)\.0+)|((255\.)(255|254|252|248|240|224|192|128|0+)(\.0+){2})|((255|254|252|248|240|224|192|128)(\.0+){3}))$";
                break;
            default:
                throw new System.FormatException();
            }
        }

        /// <summary>
        /// Changes only this object's flag, which alters what the ShouldSerialize methods return,
        /// not the stored values.
        /// </summary>
        public void SetIncludeMetadata(bool includeMetadata)
        {
            m_includeMetadata = includeMetadata;
        }

        /// <summary>
        /// Each ShouldSerialize method answers for the property its name ends with. DataType and
        /// Value always report true, and the other twelve report the metadata flag, so with the
        /// flag off only type and value are marked for writing.
        /// </summary>
        public bool ShouldSerializeDataType()
        {
            return true;
        }
        public bool ShouldSerializeValue()
        {
            return true;
        }
        public bool ShouldSerializeDisplayName()
        {
            return m_includeMetadata;
        }
        public bool ShouldSerializeDescription()
        {
            return m_includeMetadata;
        }
        public bool ShouldSerializeMeasuringUnit()
        {
            return m_includeMetadata;
        }
        public bool ShouldSerializeRegex()
        {
            return m_includeMetadata;
        }
        public bool ShouldSerializeReadonly()
        {
            return m_includeMetadata;
        }
        public bool ShouldSerializeMinValue()
        {
            return m_includeMetadata;
        }
        public bool ShouldSerializeMaxValue()
        {
            return m_includeMetadata;
        }
        public bool ShouldSerializeMinSize()
        {
            return m_includeMetadata;
        }
        public bool ShouldSerializeMaxSize()
        {
            return m_includeMetadata;
        }
        public bool ShouldSerializePossibleValues()
        {
            return m_includeMetadata;
        }
        public bool ShouldSerializePassword()
        {
            return m_includeMetadata;
        }
        public bool ShouldSerializeRebootRequired()
        {
            return m_includeMetadata;
        }
    }
}
