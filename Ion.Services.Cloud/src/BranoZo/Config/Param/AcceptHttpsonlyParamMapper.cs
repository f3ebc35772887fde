using Ion.Cloud.Client.Configuration;
using Ion.Framework.Service;

namespace Ion.Services.Cloud.BranoZo.Config.Param
{
    /// <summary>
    /// Accept http Param mapper class
    /// </summary>
    internal class AcceptHttpsonlyParamMapper : ParamMapper
    {
        /// <summary>
        /// The local flag means HTTPS only while the remote flag means HTTP enabled, so the value
        /// is inverted in both directions.
        /// </summary>
        public AcceptHttpsonlyParamMapper()
            : base("webserver.accepthttpsonly", "http.httpEnabled")
        {
        }

        /// <summary>
        /// Get value converter (for get)
        /// </summary>
        protected override object GetValue(PropertyDescription pd)
        {
            if (pd.Value is bool httpsOnly)
            {
                // Example: a local value of true means HTTPS only, which is reported as
                // httpEnabled false.
                return !httpsOnly;
            }

            // A non-bool local value is reported as null.
            return null;
        }

        /// <summary>
        /// Set value converter (for set)
        /// </summary>
        protected override void SetValue(PropertyDescription pd, ConfigurationParam cfg)
        {
            // Make sure we data type is correct
            cfg.DataType = "bool";
            // The data type is forced to bool before conversion, then negated: httpEnabled true
            // stores false.
            pd.Value = !cfg.AsBool();
        }
    }
}
