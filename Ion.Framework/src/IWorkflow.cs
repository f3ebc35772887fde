using System;
using System.Collections.Generic;

namespace Ion.Framework
{
    public interface IWorkflow
    {
        /// <summary>
        /// Unique name of the workflow
        /// </summary>
        /// <remarks>This name is used when registering to the
        /// <see cref="IWorkflowService "/></remarks>
        string Name { get; }

        /// <summary>
        /// Name of the workflow for the user
        /// </summary>
        string FriendlyName { get; }

        /// <summary>
        /// Specifies the current visual style of the workflow
        /// </summary>
        WorkflowStyle Style { get; set; }

        /// <summary>
        /// Keyed by state name; SetState takes a name from this table.
        /// </summary>
        Dictionary<string, IState> States { get; }

        /// <summary>
        /// Context of the workflow
        /// </summary>
        IWorkflowContext Context { get; }

        /// <summary>
        /// The date the workflow started
        /// </summary>
        DateTime StartDate { get; set; }

        /// <summary>
        /// The last date the workflow took notice of a state change
        /// </summary>
        DateTime EndDate { get; set; }

        /// <summary>
        /// Called only internally by <see cref="IWorkflowService "/>
        /// </summary>
        /// <param name="name"></param>
        void SetState(string name);

        /// <summary>
        /// Reset the workflow to its original state
        /// </summary>
        void Reset();
    }
}
