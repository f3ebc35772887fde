/*
 * One allowed choice for an enum parameter: Value is the text stored when it is picked, and Name,
 * written only when not null, labels it.
 */
using System.Text.Json.Serialization;


namespace Ion.Cloud.Client.Configuration
{
    public class ConfigurationParamPossibleValue
    {
        public string Value { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string Name { get; set; }
    }
}
