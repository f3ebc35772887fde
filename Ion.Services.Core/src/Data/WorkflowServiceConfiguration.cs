/*
 * Declares the workflow component settings, bound to their XML file and schema. Its constructor
 * only hands the creation info to the base class.
 */
using Ion.Framework;
using Ion.Framework.Service;
using System.Transactions;

namespace Ion.Services.Core.Data
{
    /// <summary>
    /// Controls the Workflow component.
    /// </summary>
    [XmlDataProvider("WorkflowServiceConfiguration.xml", "configuration.xsd")]
    public sealed class WorkflowServiceConfiguration : Framework.Service.Configuration
    {
        public WorkflowServiceConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
        }
    }
}
