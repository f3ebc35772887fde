/*
 * Holds an instance, its reflected property, and related attribute and property names.
 */
namespace Ion.Framework.Helpers
{
    public class ConfigurationChangedInfo
    {
        public object Instance;
        public string AttributeName;
        public string PropertyName;
        public System.Reflection.PropertyInfo PropInfo;
    }
}
