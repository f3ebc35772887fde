/*
 * Names the value kinds a ConfigurationParam can carry. Its constructors write these strings into
 * DataType, and its As methods compare against them case-sensitively, so exact spelling matters.
 */
namespace Ion.Cloud.Client.Configuration
{
    public sealed class ConfigurationParamDataTypes
    {
        public const string Bool = "bool";
        public const string Integer = "integer";
        public const string Decimal = "decimal";
        public const string String = "string";
        public const string Enum = "enum";
        public const string DateTime = "dateTime";
        public const string Ipv4Address = "ipv4Address";
        public const string Ipv4Subnet = "ipv4Subnet";
    }
}
