/*
 * Plain holder of public string fields describing a named property, its value, the allowed values
 * with their separator, and its unit.
 */
namespace Ion.OnVif.Protocol
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    public class HttpProperty
    {
        public string Name;
        public string Value;
        public string PossibleValues;
        public string PossibleValSeparator;
        public string MeasuringUnit;
    }
}
