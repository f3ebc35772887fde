using System.Collections.Generic;

namespace Ion.Framework
{
    public enum SeverityCode
    {
        /// <summary>
        /// Starts at 1, so a 0 value is not a defined severity.
        /// </summary>
        Information = 1,
        Warning,
        Error,
    }

    public interface IWorkflowService
    {
        /// <summary>
        /// Registers a IWorkflow in this <see cref="IWorkflowService"/>
        /// </summary>
        /// <param name="workflow">Already instantiated workflow</param>
        void Register(IWorkflow workflow);

        /// <summary>
        /// Registers a workflow by name, where the overload above takes an instance.
        /// </summary>
        void Register(string workflow);

        void Unregister(string name);

        List<WorkflowInfo> GetRegisteredWorkflowInfo();
    }
}
