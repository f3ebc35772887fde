using Ion.Cloud.Client.Configuration;

namespace Ion.Services.Cloud.BranoZo.Config.Param
{
    /// <summary>
    /// Maps one device property to one cloud configuration parameter: reads the device value as a
    /// ConfigurationParam and turns a cloud value into the property change that sets it.
    /// </summary>
    internal interface IParamMapper
    {
        /// <summary>
        /// The current device value as a configuration parameter.
        /// </summary>
        ConfigurationParam GetConfigurationParam();

        /// <summary>
        /// The property change that sets the device to the given parameter's value.
        /// </summary>
        PropertyInfo GenerateNewProperty(ConfigurationParam configurationParam);
    }
}
