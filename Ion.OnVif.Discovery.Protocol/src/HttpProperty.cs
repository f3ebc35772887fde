/*
 * Holds a named string value, its allowed values as one separated string, and a unit.
 */
namespace Ion.OnVif.Discovery.Protocol
{
    public class HttpProperty
    {
        public string Name;
        public string Value;

        public string PossibleValues;
        public string PossibleValSeparator;

        public string MeasuringUnit;
    }
}
